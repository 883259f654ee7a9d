/*
 * Builds and drives one data-entry screen over ARVHDTM rows: OnInit assembles the window from a
 * tab panel set, a quick-find lookup, a form of fixed and custom fields, optional security and
 * audit captions, and a paged cells panel. setValue copies the controls' text into the UID02205AE
 * entity, and getValue copies the entity back into the controls. Render creates the toolbars,
 * pushes the view status and stage into the window and cells panel, turns any quick-find text into
 * a where clause, and then writes the window out. OnInit must run before Render and before
 * setValue, because it creates Trans, loads _STATUS_DATA and fills oWindow and oXForm. The one
 * StreamContext in Trans is handed to every helper that takes one, so they all work against the
 * same DbName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Data.OleDb;
using System.Collections.Generic;
using System.IO;
using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// One view object per request: callers set its properties, call OnInit with the current
	/// HttpContext, move data with setValue or getValue, and finish with Render.
	/// </summary>
	public class UID02205AV
	{
		/// <summary>
		/// Used as the source tag on every ZZTrace call made here.
		/// </summary>
		private const string ZFILE_NAME   = "UID02205AV" ;
		/// <summary>
		/// Only use is in OnInit, where it is copied into _WebCellsPanel.ZZMUKI_EDITION.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";  
		
			
		/// <summary>
		/// Stays null until OnInit creates it, so every AddObject and AuthObject call in OnInit
		/// depends on that assignment coming first.
		/// </summary>
		private XForm                   oXForm                        ;
		/// <summary>
		/// Created in OnInit from DbName and then given to _Convert, _DocsPermission, the panel
		/// builder, the window, the lookup, the option and dependency helpers, the toolbars and the
		/// cells panel.
		/// </summary>
		private StreamContext           Trans                         ;
		/// <summary>
		/// OnInit replaces this instance with the panels built by dbTab, so the XAR_NO value
		/// getValue writes lands in that replacement only when getValue runs after OnInit.
		/// </summary>
		private WebPanels               objWebPanels                  = new WebPanels() ;
		private XEventArgs              objXEventArgs                 = new XEventArgs() ;
		/// <summary>
		/// Its AccessRight answer in OnInit decides whether the USECURITY and UZADD/UZCHG captions
		/// are added to the form at all.
		/// </summary>
		private ZZDocsPermission        _DocsPermission               = new ZZDocsPermission()   ;
		/// <summary>
		/// Loaded from the HttpContext in OnInit, read for the Zz* view and event keys, and handed
		/// to the window in Render; setValue reads its IsPostBack entry, so setValue belongs after
		/// OnInit.
		/// </summary>
		private XStatus                 _STATUS_DATA                  = new XStatus() ;
		/// <summary>
		/// Holds the search text for quick find, set through ZZLookup; Render adds a where clause
		/// only when this text and _WebOption.Text are both non-empty.
		/// </summary>
		private WebLookup               _WebLookup                    = new WebLookup() ;
		/// <summary>
		/// Lists the columns quick find can search; its Text, set through ZZWebOption, names the
		/// chosen column or columns.
		/// </summary>
		private WebOption               _WebOption                    = new WebOption() ;
		private Window                  oWindow                       = new Window() ;
		/// <summary>
		/// Replaced in Render by the BASIC toolbar's buttons, which are the only buttons passed to
		/// oWindow.AddToolBar here.
		/// </summary>
		private WebBTNS                 objWebBTNS                    = new WebBTNS() ;
		/// <summary>
		/// The paged list panel that runs query QID02205A; it is configured in OnInit and given the
		/// view status, stage, pointer value and quick-find filter in Render.
		/// </summary>
		private WebCellsPanel           _WebCellsPanel                = new WebCellsPanel() ; 
		
		/// <summary>
		/// The six USECURITY_CODE captions get their Text in getValue in every case, but OnInit
		/// adds them to the form only when the logon has the SECURITY_CODE access right.
		/// </summary>
		private WebCaption                      objARVHDTM_USECURITY_CODE1   = new WebCaption();
		
		private WebCaption                      objARVHDTM_USECURITY_CODE2   = new WebCaption();
		
		private WebCaption                      objARVHDTM_USECURITY_CODE3   = new WebCaption();
		
		private WebCaption                      objARVHDTM_USECURITY_CODE4   = new WebCaption();
		
		private WebCaption                      objARVHDTM_USECURITY_CODE5   = new WebCaption();
		
		private WebCaption                      objARVHDTM_USECURITY_CODE6   = new WebCaption();
		
		private WebCaption                      objARVHDTM_UZADD_DATE        = new WebCaption();
		
		private WebCaption                      objARVHDTM_UZADD_USER        = new WebCaption();
		
		private WebCaption                      objARVHDTM_UZCHG_DATE        = new WebCaption();
		
		private WebCaption                      objARVHDTM_UZCHG_USER        = new WebCaption();
		
		/// <summary>
		/// getValue converts the entity value with ToString here, while the other captions take the
		/// entity value as is.
		/// </summary>
		private WebCaption                      objARVHDTM_USECURITY_RIGHT   = new WebCaption();
		
		/// <summary>
		/// Not filled by getValue; Render sets its Text from ZZVIEW_STAGEU_CODE instead.
		/// </summary>
		private WebCaption                      objARVHDTM_USTAGE_CODE       = new WebCaption();
		
		/// <summary>
		/// Added to the form as a HIDDEN field at Index 102002; neither setValue nor getValue
		/// touches its value.
		/// </summary>
		private WebHideBox                      objDATA_VFS_UXDIR_CODE       = new WebHideBox();
		
		/// <summary>
		/// Always shows the fixed text UID02205A and is added outside the permission check, so
		/// every logon gets it.
		/// </summary>
		private WebCaption                      objARVHDTM_XUID_CODE         = new WebCaption();
		/// <summary>
		/// Collects each custom field OnInit builds from ZZCDF rows, in the same order they are
		/// added to oXForm.
		/// </summary>
		private List<AComponent>                _ZZCDFElect  = new List<AComponent>();
		/// <summary>
		/// Given to oWindow just before rendering, so any LogisticException a caller adds before
		/// Render reaches the window.
		/// </summary>
		public List<LogisticException>          Exceptions = new List<LogisticException>() ;

		private string				 _ATVT_CODE				= ""; 
		/// <summary>
		/// Key for captions, panels, options, permissions and buttons; OnInit sets it again to the
		/// same value before anything reads it.
		/// </summary>
		private string               UID_CODE               = "UID02205A" ;
	    /// <summary>
	    /// Backing field of DbName, which OnInit overwrites with ZZGeneral.DbName() before Trans is
	    /// created from it.
	    /// </summary>
	    private string               _DbName				= "";
	    /// <summary>
	    /// Exposed through DATA_STATUS_CODE, but the toolbars in Render take the entity's
	    /// DATA_STATUS_CODE, not this field.
	    /// </summary>
	    private string               _DATA_STATUS_CODE      = "NONE" ;
	    private string               _LOGON_LANG			= "" ;
	    private string               _ZZLiveBlock			= "" ;
	    private string               _ZZEventOpts			= "" ;
	    private string               _ZZVIEW_STATUS_CODE    = "" ;
	    private string               _ZZVIEW_STAGEU_CODE    = "" ;
	    private string               _ZZEventStatus			= "" ;
	    private string               _ZZEventStage			= "" ;
	    private string               _ZZEventArgs			= "" ;
	    private string               _ZZLOGON_ID			= "" ;
	    /// <summary>
	    /// OnInit gives it ZZLiveBlock and Trans; setValue and getValue route every field
	    /// conversion through it.
	    /// </summary>
	    private XConvert             _Convert               = new XConvert() ;
	    /// <summary>
	    /// Replaced with a fresh instance in OnInit before LoadCaption, so this initial instance is
	    /// never asked for a caption.
	    /// </summary>
	    private ZZCaptions           _Captions              = new ZZCaptions() ;
		/// <summary>
		/// The record being shown; setValue fills it from the controls, getValue reads it back, and
		/// Render uses its DATA_STATUS_CODE and PK_DATA.
		/// </summary>
		private UID02205AE           _UID02205AEntity       = new UID02205AE()   ;
		
		/// <summary>
		/// Each input below matches one entity property of the same suffix; its Name, size, edit
		/// status and layout are set in OnInit.
		/// </summary>
		private WebTextBox           objARVHDTM_AR_NO   = new WebTextBox() ;
		
		private WebTextBox           objARVHDTM_COMP_CODE   = new WebTextBox() ;
		
		/// <summary>
		/// Each WebBrowser is attached to its text box in OnInit and given the UGET_CODE and
		/// ACTIVE_FIELD its picker uses.
		/// </summary>
		private WebBrowser            objARVHDTM_COMP_CODEBrw   = new WebBrowser() ;
		
		private WebTextBox           objARVHDTM_ODTP_STATUS   = new WebTextBox() ;
		
		private WebTextBox           objARVHDTM_ODTP_CODE   = new WebTextBox() ;
		
		private WebBrowser            objARVHDTM_ODTP_CODEBrw   = new WebBrowser() ;
		
		private WebTextBox           objARVHDTM_CCY_CODE   = new WebTextBox() ;
		
		private WebBrowser            objARVHDTM_CCY_CODEBrw   = new WebBrowser() ;
		
		/// <summary>
		/// Set up in OnInit with 18 characters and 5 decimal places; setValue reads it with
		/// ToDecimal.
		/// </summary>
		private WebFloatBox           objARVHDTM_XCHG_RATE   = new WebFloatBox() ;
		
		private WebTextBox           objARVHDTM_CUS_CODE   = new WebTextBox() ;
		
		private WebBrowser            objARVHDTM_CUS_CODEBrw   = new WebBrowser() ;
		
		/// <summary>
		/// Shows the name that goes with CUS_CODE; its empty STATUS_CODE lists no edit mode, unlike
		/// CUS_CODE's ADDNEW,UPDATE.
		/// </summary>
		private WebTextBox    objVARIABLE_BPN_NAME01    = new WebTextBox() ;
		
		private WebTextBox           objARVHDTM_IV_NO   = new WebTextBox() ;
		
		private WebDateBox           objARVHDTM_IV_DATE   = new WebDateBox() ;
		
		private WebDateBox           objARVHDTM_TRANS_DATE   = new WebDateBox() ;
		
		private WebTextBox           objARVHDTM_LC_NO   = new WebTextBox() ;
		
		/// <summary>
		/// A text box even though its caption is an amount, and setValue stores it with ToString,
		/// so the entity keeps LC_AMT as text.
		/// </summary>
		private WebTextBox           objARVHDTM_LC_AMT   = new WebTextBox() ;
		
		private WebDateBox           objARVHDTM_DUE_DATE   = new WebDateBox() ;
		
		private WebTextBox           objARVHDTM_CUS_ORD   = new WebTextBox() ;
		
		private WebTextBox           objARVHDTM_DN_NO   = new WebTextBox() ;
		
		private WebDateBox           objARVHDTM_BANK_IN_DATE   = new WebDateBox() ;
		
		private WebMemoBox           objARVHDTM_AR_ODTP_RMKS    = new WebMemoBox() ;
		
		/// <summary>
		/// The three VARIABLE amount boxes get 2 decimal places and an empty STATUS_CODE in OnInit,
		/// yet setValue still copies their text into the entity.
		/// </summary>
		private WebFloatBox           objVARIABLE_AR_DR_AMT   = new WebFloatBox() ;
		
		private WebFloatBox           objVARIABLE_AR_CR_AMT   = new WebFloatBox() ;
		
		private WebFloatBox           objVARIABLE_DIFF_DET_AMT   = new WebFloatBox() ;
		
		/// <summary>
		/// Does nothing; all setup waits for OnInit, since it needs the HttpContext.
		/// </summary>
		public UID02205AV ()
		{
		}
		
		/// <summary>
		/// Copies every input's text into the entity through _Convert, one field per line, reading
		/// the controls as they stand; the caption controls are not read back.
		/// </summary>
		public void setValue()
		{
			// AR_NO is read from the text box first so that the request value below can replace
			// it.
			_UID02205AEntity.AR_NO   	        = _Convert.ToString(objARVHDTM_AR_NO.Text);
			// An empty IsPostBack means a first request; only then may a link parameter choose the
			// record.
			if (_STATUS_DATA["IsPostBack"] == "") 
			{
				// A non-empty lnk_ARVHDTM_AR_NO wins over the text box. On a first request with
				// that parameter set to some number N, AR_NO becomes N; on a postback the
				// parameter is ignored and the typed value stays.
				if (ZZGeneral.XRequest("lnk_ARVHDTM_AR_NO") != "") 
				{
					_UID02205AEntity.AR_NO = ZZGeneral.XRequest("lnk_ARVHDTM_AR_NO") ;
				} 
			} 
			
			_UID02205AEntity.COMP_CODE   	        = _Convert.ToString(objARVHDTM_COMP_CODE.Text);
			_UID02205AEntity.ODTP_STATUS   	        = _Convert.ToString(objARVHDTM_ODTP_STATUS.Text);
			_UID02205AEntity.ODTP_CODE   	        = _Convert.ToString(objARVHDTM_ODTP_CODE.Text);
			_UID02205AEntity.CCY_CODE   	        = _Convert.ToString(objARVHDTM_CCY_CODE.Text);
			// Numeric and date inputs go through ToDecimal and ToDateTime, so empty or malformed
			// text gets whatever value _Convert returns for it.
			_UID02205AEntity.XCHG_RATE   	        = _Convert.ToDecimal(objARVHDTM_XCHG_RATE.Text);
			_UID02205AEntity.CUS_CODE   	        = _Convert.ToString(objARVHDTM_CUS_CODE.Text);
			_UID02205AEntity.BPN_NAME01   	        = _Convert.ToString(objVARIABLE_BPN_NAME01.Text);
			_UID02205AEntity.IV_NO   	        = _Convert.ToString(objARVHDTM_IV_NO.Text);
			_UID02205AEntity.IV_DATE   	        = _Convert.ToDateTime(objARVHDTM_IV_DATE.Text);
			_UID02205AEntity.TRANS_DATE   	        = _Convert.ToDateTime(objARVHDTM_TRANS_DATE.Text);
			_UID02205AEntity.LC_NO   	        = _Convert.ToString(objARVHDTM_LC_NO.Text);
			_UID02205AEntity.LC_AMT   	        = _Convert.ToString(objARVHDTM_LC_AMT.Text);
			_UID02205AEntity.DUE_DATE   	        = _Convert.ToDateTime(objARVHDTM_DUE_DATE.Text);
			_UID02205AEntity.CUS_ORD   	        = _Convert.ToString(objARVHDTM_CUS_ORD.Text);
			_UID02205AEntity.DN_NO   	        = _Convert.ToString(objARVHDTM_DN_NO.Text);
			_UID02205AEntity.BANK_IN_DATE   	        = _Convert.ToDateTime(objARVHDTM_BANK_IN_DATE.Text);
			_UID02205AEntity.AR_ODTP_RMKS   	        = _Convert.ToString(objARVHDTM_AR_ODTP_RMKS.Text);
			_UID02205AEntity.AR_DR_AMT   	        = _Convert.ToDecimal(objVARIABLE_AR_DR_AMT.Text);
			_UID02205AEntity.AR_CR_AMT   	        = _Convert.ToDecimal(objVARIABLE_AR_CR_AMT.Text);
			_UID02205AEntity.DIFF_DET_AMT   	        = _Convert.ToDecimal(objVARIABLE_DIFF_DET_AMT.Text);
	
		}
		
		/// <summary>
		/// Reverse of setValue: writes each entity property into its control as text, then fills
		/// the security and audit captions, so the controls reflect the entity before Render.
		/// </summary>
		public void getValue()
		{
			// Publishes the record number to the tab panels under XAR_NO before the controls are
			// filled, so the panels see the same key as the form.
			objWebPanels[UID_CODE, "XAR_NO"]= _Convert.ToString(_UID02205AEntity.AR_NO);
			objARVHDTM_AR_NO.Text	        	        = _Convert.ToString(_UID02205AEntity.AR_NO);
			
			objARVHDTM_COMP_CODE.Text	        	        = _Convert.ToString(_UID02205AEntity.COMP_CODE);
			
			objARVHDTM_ODTP_STATUS.Text	        	        = _Convert.ToString(_UID02205AEntity.ODTP_STATUS);
			
			objARVHDTM_ODTP_CODE.Text	        	        = _Convert.ToString(_UID02205AEntity.ODTP_CODE);
			
			objARVHDTM_CCY_CODE.Text	        	        = _Convert.ToString(_UID02205AEntity.CCY_CODE);
			
			objARVHDTM_XCHG_RATE.Text	        	        = _Convert.ToString(_UID02205AEntity.XCHG_RATE);
			
			objARVHDTM_CUS_CODE.Text	        	        = _Convert.ToString(_UID02205AEntity.CUS_CODE);
			
			objVARIABLE_BPN_NAME01.Text	        	        = _Convert.ToString(_UID02205AEntity.BPN_NAME01);
			
			objARVHDTM_IV_NO.Text	        	        = _Convert.ToString(_UID02205AEntity.IV_NO);
			
			objARVHDTM_IV_DATE.Text	        	        = _Convert.ToString(_UID02205AEntity.IV_DATE);
			
			objARVHDTM_TRANS_DATE.Text	        	        = _Convert.ToString(_UID02205AEntity.TRANS_DATE);
			
			objARVHDTM_LC_NO.Text	        	        = _Convert.ToString(_UID02205AEntity.LC_NO);
			
			objARVHDTM_LC_AMT.Text	        	        = _Convert.ToString(_UID02205AEntity.LC_AMT);
			
			objARVHDTM_DUE_DATE.Text	        	        = _Convert.ToString(_UID02205AEntity.DUE_DATE);
			
			objARVHDTM_CUS_ORD.Text	        	        = _Convert.ToString(_UID02205AEntity.CUS_ORD);
			
			objARVHDTM_DN_NO.Text	        	        = _Convert.ToString(_UID02205AEntity.DN_NO);
			
			objARVHDTM_BANK_IN_DATE.Text	        	        = _Convert.ToString(_UID02205AEntity.BANK_IN_DATE);
			
			objARVHDTM_AR_ODTP_RMKS.Text	        	        = _Convert.ToString(_UID02205AEntity.AR_ODTP_RMKS);
			
			objVARIABLE_AR_DR_AMT.Text	        	        = _Convert.ToString(_UID02205AEntity.AR_DR_AMT);
			
			objVARIABLE_AR_CR_AMT.Text	        	        = _Convert.ToString(_UID02205AEntity.AR_CR_AMT);
			
			objVARIABLE_DIFF_DET_AMT.Text	        	        = _Convert.ToString(_UID02205AEntity.DIFF_DET_AMT);
			
			// Captions take the entity strings directly rather than through _Convert.
			objARVHDTM_USECURITY_CODE1.Text	        	= _UID02205AEntity.USECURITY_CODE1;
			
			objARVHDTM_USECURITY_CODE2.Text	        	= _UID02205AEntity.USECURITY_CODE2;
			
			objARVHDTM_USECURITY_CODE3.Text	        	= _UID02205AEntity.USECURITY_CODE3;
			
			objARVHDTM_USECURITY_CODE4.Text	        	= _UID02205AEntity.USECURITY_CODE4;
			
			objARVHDTM_USECURITY_CODE5.Text	        	= _UID02205AEntity.USECURITY_CODE5;
			
			objARVHDTM_USECURITY_CODE6.Text	        	= _UID02205AEntity.USECURITY_CODE6;
			
			
			objARVHDTM_USECURITY_RIGHT.Text	        	= _UID02205AEntity.USECURITY_RIGHT.ToString() ;
			
			// Audit values are copied as they come from the entity, with no date formatting here.
			objARVHDTM_UZADD_DATE.Text	        	= _UID02205AEntity.UZADD_DATE;
			
			objARVHDTM_UZADD_USER.Text	        	= _UID02205AEntity.UZADD_USER;
			
			objARVHDTM_UZCHG_DATE.Text	        	= _UID02205AEntity.UZCHG_DATE;
			
			objARVHDTM_UZCHG_USER.Text	        	= _UID02205AEntity.UZCHG_USER;
		}
		/// <summary>
		/// Builds the whole screen in a fixed order: status data, session values, Trans, captions,
		/// panels, window, quick find, fixed fields, custom fields, security captions, hidden and
		/// template fields, dependencies, form, cells panel, and finally the window's own OnInit.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{						
			UID_CODE     		= "UID02205A";
			// Goes through the DbName property, so any value a caller set before OnInit is
			// replaced.
			DbName       		= ZZGeneral.DbName() ;

		    // Must come before the reads below, which all take their values from this status
		    // store.
		    _STATUS_DATA.OnInit(objHttpContext);
			
		    // Records the screen and query codes in the status data that is later passed to the
		    // window.
		    _STATUS_DATA["ZZXUID_CODE"]   			= UID_CODE;
		    _STATUS_DATA["ZZUSQL_CODE"]	  			= "QID02205A";

		    // Copies the event and view keys from the status data into this view's properties;
		    // Render later writes the two view keys back.
		    ZZEventOpts		= _STATUS_DATA["ZZEventOpts"];
		    ZZLiveBlock		= _STATUS_DATA["ZZLiveBlock"];
		    LOGON_LANG		= _STATUS_DATA["LOGON_LANG"];
		    ZZEventStatus	= _STATUS_DATA["ZZEventStatus"];
		    ZZEventStage	= _STATUS_DATA["ZZEventStage"];
		    ZZEventArgs		= _STATUS_DATA["ZZEventArgs"];
		    
		    ZZVIEW_STATUS_CODE  = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
		    ZZVIEW_STAGEU_CODE  = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

		    // Created only after DbName is known, and before any helper that is given Trans.
		    Trans = new StreamContext(DbName);
		    
		    // Traces the live block key at debug level under ZFILE_NAME.
		    ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
		    // XLiveManagement is obtained through getInstance and pointed at DbName before the
		    // live block is read.
		    XLiveManagement objLiveManagement = XLiveManagement.getInstance();
		    objLiveManagement.DbName  = DbName ;
		    // The logon ID comes from the live block named by ZZLiveBlock and is later used for
		    // the access-right check.
		    ZZLOGON_ID =  objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
		    // The language in the status data takes priority; the live block's LOGON_LANG is used
		    // only when it is empty.
		    if (LOGON_LANG == "") 
		    {
		    	LOGON_LANG =  objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
		    }
		    
		    // _Convert needs the live block and Trans before setValue or getValue use it.
		    _Convert.ZZLiveBlock = ZZLiveBlock;
		    _Convert.Trans       = Trans;

			// ---- จัดการภาษา
			_Captions              =  new ZZCaptions() ;
			// Captions for every label below come from this instance once LoadCaption has run.
			_Captions.DbName	   =  DbName;
			
      		// Needs Trans before AccessRight is called further down.
      		_DocsPermission.Trans          = Trans;

			// ---------------- Panel  
			dbTab objdbTab 		= new dbTab(); 
			// dbTab builds the tab panels for this screen code; its Panels replace objWebPanels,
			// and the window receives the same object.
			objdbTab.UID_CODE	=  UID_CODE;
			objdbTab.Trans  	=  Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;

			oWindow.AddPanels(objWebPanels);
			
			// ------------------ Lets-feed-Pump-it-up!!!
			oWindow.Trans         		= Trans;
			// The window gets the live block and language before any form or panel is added to it.
			oWindow.ZZLiveBlock     	= ZZLiveBlock ;
			oWindow.LOGON_LANG   		= LOGON_LANG ;

			// Read further down only for the ZZLOOKUP_ANY_COLUMN setting.
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans 	= Trans;
			// --------- Quick find 
			
			_Captions.LoadCaption();
			//=======================================================
			// ALOT : UI Construction : Field Search
			
			_WebOption.Name             = "Txt_Quick_Field" ;
    		_WebOption.STATUS_CODE 		= "VIEW" ;
			_WebOption.VIEW_STATUS_CODE = "VIEW" ;
			
			
			// Reads the ZZLOOKUP_ANY_COLUMN setting, with YES passed as the second argument.
			bool any_column = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			
			// When the setting is on, a ZZLOOKUP_ANY_COLUMN choice is added ahead of the column
			// choices and the option's STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN; otherwise
			// STATUS_CODE stays VIEW.
			if (any_column == true)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN",_Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN")) ;
				_WebOption.STATUS_CODE 		 = "HIDDEN" ;
				_WebOption.VIEW_STAGEU_CODE  = "HIDDEN" ;
			}
			
				// These twelve column keys must match the list Render builds for an any-column
				// search; adding a column here without adding it there leaves it out of that
				// search.
				_WebOption.Add("ARVHDTM.AR_NO", _Captions.Caption(UID_CODE,"lbl_AR_NO")) ;
			
				_WebOption.Add("ARVHDTM.COMP_CODE", _Captions.Caption(UID_CODE,"lbl_COMP_CODE")) ;
			
				_WebOption.Add("ARVHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS")) ;
			
				_WebOption.Add("ARVHDTM.ODTP_CODE", _Captions.Caption(UID_CODE,"lbl_ODTP_CODE")) ;
			
				_WebOption.Add("ARVHDTM.CCY_CODE", _Captions.Caption(UID_CODE,"lbl_CCY_CODE")) ;
			
				// CUS_CODE is labelled with lbl_BPN_CODE, the same caption its form field uses.
				_WebOption.Add("ARVHDTM.CUS_CODE", _Captions.Caption(UID_CODE,"lbl_BPN_CODE")) ;
			
				_WebOption.Add("ARVHDTM.IV_NO", _Captions.Caption(UID_CODE,"lbl_IV_NO")) ;
			
				_WebOption.Add("ARVHDTM.LC_NO", _Captions.Caption(UID_CODE,"lbl_LC_NO")) ;
			
				_WebOption.Add("ARVHDTM.LC_AMT", _Captions.Caption(UID_CODE,"lbl_LC_AMT")) ;
			
				_WebOption.Add("ARVHDTM.CUS_ORD", _Captions.Caption(UID_CODE,"lbl_CUS_ORD")) ;
			
				_WebOption.Add("ARVHDTM.DN_NO", _Captions.Caption(UID_CODE,"lbl_DN_NO")) ;
			
				_WebOption.Add("ARVHDTM.AR_ODTP_RMKS", _Captions.Caption(UID_CODE,"lbl_AR_ODTP_RMKS")) ;
			
			// The lookup gets its own query code, separate from QID02205A used by the cells panel.
			_WebLookup.UGET_CODE       = "QDD02205A" ;
			_WebLookup.Trans           = Trans ;
			_WebLookup.DbName           = DbName ;
			// Links the lookup to the option list so the window can show the search text next to
			// the column choice.
			_WebLookup.XWebOption   = _WebOption ;

			oWindow.AddLookUp(_WebLookup);
			//-----------------------------------------------------------//
			// Option สามารถเปิด-ปิด กับฟิลด์ไหนบ้าง คอนโทรจาก Databse 
			//-----------------------------------------------------------//
			XOption objXOption = new XOption() ;
			objXOption.UID_CODE = UID_CODE ;
			objXOption.Trans    = Trans ;
		
			XDepend objXDepend = new XDepend() ;
			// Processed near the end of OnInit and handed to the form with AddXDepend.
			objXDepend.UID_CODE = UID_CODE ;
			objXDepend.Trans    = Trans ;
			// ---- Create custom fields
			ZZCDF objZZCDF = new ZZCDF();
			// Processed after the fixed fields, so custom fields are added to the form after them.
			objZZCDF.UID_CODE   = UID_CODE ;
			objZZCDF.Trans     	= Trans;
			//----- base on field name
			oXForm = new XForm() ;
			oXForm.UID_CODE = UID_CODE ;
			oXForm.DbName	= DbName ;
			
			
			
			
			// Field [AR_NO]	
			objARVHDTM_AR_NO.Name  = "Txt_ARVHDTM_AR_NO";
     				// Every field gets an empty blur handler first; fields with a browser replace
     				// it below.
     				objARVHDTM_AR_NO.OnBlurEvents   = "" ;
			
						objARVHDTM_AR_NO.Length              = 12;
			
						objARVHDTM_AR_NO.Height              = 0;
			
						objARVHDTM_AR_NO.Decimal_Point       = 0;
			
					// An empty STATUS_CODE lists no edit mode, unlike the ADDNEW,UPDATE fields
					// below.
					objARVHDTM_AR_NO.STATUS_CODE         = "";
			
						objARVHDTM_AR_NO.Compulsory          = false;
			
						objARVHDTM_AR_NO.Caption             = _Captions.Caption(UID_CODE,"lbl_AR_NO");
			
						objARVHDTM_AR_NO.COLSPAN             = 1;
			
						objARVHDTM_AR_NO.ROWSPAN             = 1;
			
						// Fixed fields use Index values 102000 to 118000 in steps of 1000, then
						// jump to 127000 for remarks and 128000 to 130000 for the amounts; the
						// hidden VFS box uses 102002, right after AR_NO.
						objARVHDTM_AR_NO.Index               = 102000;
			
						// NEW_LINE true starts a row; the fields after it with NEW_LINE false
						// share that row, so AR_NO, COMP_CODE and ODTP_STATUS form one row.
						objARVHDTM_AR_NO.NEW_LINE            = true;
			
						objARVHDTM_AR_NO.NEW_CELL            = true;
			
						objARVHDTM_AR_NO.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_AR_NO);
			// Field [COMP_CODE]
				objARVHDTM_COMP_CODE.Name  = "Txt_ARVHDTM_COMP_CODE";
     				objARVHDTM_COMP_CODE.OnBlurEvents   = "" ;
			
						objARVHDTM_COMP_CODE.Length              = 8;
			
						objARVHDTM_COMP_CODE.Height              = 0;
			
						objARVHDTM_COMP_CODE.Decimal_Point       = 0;
			
					// ADDNEW,UPDATE lists both modes, and Compulsory marks it as required.
					objARVHDTM_COMP_CODE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_COMP_CODE.Compulsory          = true;
			
						objARVHDTM_COMP_CODE.Caption             = _Captions.Caption(UID_CODE,"lbl_COMP_CODE");
			
						objARVHDTM_COMP_CODE.COLSPAN             = 1;
			
						objARVHDTM_COMP_CODE.ROWSPAN             = 1;
			
						objARVHDTM_COMP_CODE.Index               = 103000;
			
						objARVHDTM_COMP_CODE.NEW_LINE            = false;
			
						objARVHDTM_COMP_CODE.NEW_CELL            = true;
			
						objARVHDTM_COMP_CODE.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_COMP_CODE);
				// Attaches the picker; its ACTIVE_FIELD names the ZNCOMPTM column whose value
				// fills this box.
				objARVHDTM_COMP_CODE.Browser   = objARVHDTM_COMP_CODEBrw;
					objARVHDTM_COMP_CODEBrw.UGET_CODE =  "COMP_CODE";
					objARVHDTM_COMP_CODEBrw.Data_Viewer  = "";
					objARVHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
					 		// On blur the page calls RefreshData with the field's UGET_CODE, the
					 		// XREF mode and this box's name.
					 		objARVHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_ARVHDTM_COMP_CODE');";
					 			objARVHDTM_COMP_CODE.UGET_CODE   = "COMP_CODE";
			// Field [ODTP_STATUS]
				objARVHDTM_ODTP_STATUS.Name  = "Txt_ARVHDTM_ODTP_STATUS";
     				objARVHDTM_ODTP_STATUS.OnBlurEvents   = "" ;
			
						objARVHDTM_ODTP_STATUS.Length              = 8;
			
						objARVHDTM_ODTP_STATUS.Height              = 0;
			
						objARVHDTM_ODTP_STATUS.Decimal_Point       = 0;
			
					objARVHDTM_ODTP_STATUS.STATUS_CODE         = "";
			
						objARVHDTM_ODTP_STATUS.Compulsory          = false;
			
						objARVHDTM_ODTP_STATUS.Caption             = _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS");
			
						objARVHDTM_ODTP_STATUS.COLSPAN             = 1;
			
						objARVHDTM_ODTP_STATUS.ROWSPAN             = 1;
			
						objARVHDTM_ODTP_STATUS.Index               = 104000;
			
						objARVHDTM_ODTP_STATUS.NEW_LINE            = false;
			
						objARVHDTM_ODTP_STATUS.NEW_CELL            = true;
			
						objARVHDTM_ODTP_STATUS.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_ODTP_STATUS);
			// Field [ODTP_CODE]
				objARVHDTM_ODTP_CODE.Name  = "Txt_ARVHDTM_ODTP_CODE";
     				objARVHDTM_ODTP_CODE.OnBlurEvents   = "" ;
			
						objARVHDTM_ODTP_CODE.Length              = 8;
			
						objARVHDTM_ODTP_CODE.Height              = 0;
			
						objARVHDTM_ODTP_CODE.Decimal_Point       = 0;
			
					// Lists only ADDNEW, unlike the fields around it that also list UPDATE.
					objARVHDTM_ODTP_CODE.STATUS_CODE         = "ADDNEW";
			
						objARVHDTM_ODTP_CODE.Compulsory          = true;
			
						objARVHDTM_ODTP_CODE.Caption             = _Captions.Caption(UID_CODE,"lbl_ODTP_CODE");
			
						objARVHDTM_ODTP_CODE.COLSPAN             = 1;
			
						objARVHDTM_ODTP_CODE.ROWSPAN             = 1;
			
						objARVHDTM_ODTP_CODE.Index               = 105000;
			
						objARVHDTM_ODTP_CODE.NEW_LINE            = true;
			
						objARVHDTM_ODTP_CODE.NEW_CELL            = true;
			
						objARVHDTM_ODTP_CODE.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_ODTP_CODE);
				objARVHDTM_ODTP_CODE.Browser   = objARVHDTM_ODTP_CODEBrw;
					objARVHDTM_ODTP_CODEBrw.UGET_CODE =  "UGET0079A";
					objARVHDTM_ODTP_CODEBrw.Data_Viewer  = "";
					objARVHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
					 		objARVHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('UGET0079A','XREF','Txt_ARVHDTM_ODTP_CODE');";
					 			objARVHDTM_ODTP_CODE.UGET_CODE   = "UGET0079A";
			// Field [CCY_CODE]
				objARVHDTM_CCY_CODE.Name  = "Txt_ARVHDTM_CCY_CODE";
     				objARVHDTM_CCY_CODE.OnBlurEvents   = "" ;
			
						objARVHDTM_CCY_CODE.Length              = 3;
			
						objARVHDTM_CCY_CODE.Height              = 0;
			
						objARVHDTM_CCY_CODE.Decimal_Point       = 0;
			
					objARVHDTM_CCY_CODE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_CCY_CODE.Compulsory          = true;
			
						objARVHDTM_CCY_CODE.Caption             = _Captions.Caption(UID_CODE,"lbl_CCY_CODE");
			
						objARVHDTM_CCY_CODE.COLSPAN             = 1;
			
						objARVHDTM_CCY_CODE.ROWSPAN             = 1;
			
						objARVHDTM_CCY_CODE.Index               = 106000;
			
						objARVHDTM_CCY_CODE.NEW_LINE            = false;
			
						objARVHDTM_CCY_CODE.NEW_CELL            = true;
			
						objARVHDTM_CCY_CODE.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_CCY_CODE);
				objARVHDTM_CCY_CODE.Browser   = objARVHDTM_CCY_CODEBrw;
					objARVHDTM_CCY_CODEBrw.UGET_CODE =  "UGET0081A";
					objARVHDTM_CCY_CODEBrw.Data_Viewer  = "";
					objARVHDTM_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";
					 		objARVHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0081A','XREF','Txt_ARVHDTM_CCY_CODE');";
					 		// This second assignment replaces the XREF handler set just above, so
					 		// blur calls RefreshData in VIEW mode.
					 		objARVHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0081A','VIEW','Txt_ARVHDTM_CCY_CODE');";
					 			objARVHDTM_CCY_CODE.UGET_CODE   = "UGET0081A";
			// Field [XCHG_RATE]
				objARVHDTM_XCHG_RATE.Name  = "Txt_ARVHDTM_XCHG_RATE";
     				objARVHDTM_XCHG_RATE.OnBlurEvents   = "" ;
			
						objARVHDTM_XCHG_RATE.Length              = 18;
			
						objARVHDTM_XCHG_RATE.Height              = 0;
			
						// Allows 5 decimal places within an 18-character width; the amount fields
						// below use 2.
						objARVHDTM_XCHG_RATE.Decimal_Point       = 5;
			
					objARVHDTM_XCHG_RATE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_XCHG_RATE.Compulsory          = true;
			
						objARVHDTM_XCHG_RATE.Caption             = _Captions.Caption(UID_CODE,"lbl_XCHG_RATE");
			
						objARVHDTM_XCHG_RATE.COLSPAN             = 1;
			
						objARVHDTM_XCHG_RATE.ROWSPAN             = 1;
			
						objARVHDTM_XCHG_RATE.Index               = 107000;
			
						objARVHDTM_XCHG_RATE.NEW_LINE            = false;
			
						objARVHDTM_XCHG_RATE.NEW_CELL            = true;
			
						objARVHDTM_XCHG_RATE.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_XCHG_RATE);
			// Field [CUS_CODE]
				objARVHDTM_CUS_CODE.Name  = "Txt_ARVHDTM_CUS_CODE";
     				objARVHDTM_CUS_CODE.OnBlurEvents   = "" ;
			
						objARVHDTM_CUS_CODE.Length              = 8;
			
						objARVHDTM_CUS_CODE.Height              = 0;
			
						objARVHDTM_CUS_CODE.Decimal_Point       = 0;
			
					objARVHDTM_CUS_CODE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_CUS_CODE.Compulsory          = true;
			
						objARVHDTM_CUS_CODE.Caption             = _Captions.Caption(UID_CODE,"lbl_BPN_CODE");
			
						objARVHDTM_CUS_CODE.COLSPAN             = 1;
			
						objARVHDTM_CUS_CODE.ROWSPAN             = 1;
			
						objARVHDTM_CUS_CODE.Index               = 108000;
			
						objARVHDTM_CUS_CODE.NEW_LINE            = true;
			
						objARVHDTM_CUS_CODE.NEW_CELL            = true;
			
						objARVHDTM_CUS_CODE.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_CUS_CODE);
				objARVHDTM_CUS_CODE.Browser   = objARVHDTM_CUS_CODEBrw;
					objARVHDTM_CUS_CODEBrw.UGET_CODE =  "UGET0082A";
					objARVHDTM_CUS_CODEBrw.Data_Viewer  = "";
					objARVHDTM_CUS_CODEBrw.ACTIVE_FIELD = "BPNRTBM.BPN_CODE";
					 		objARVHDTM_CUS_CODE.OnBlurEvents = "RefreshData('UGET0082A','XREF','Txt_ARVHDTM_CUS_CODE');";
					 		// As with CCY_CODE, the later VIEW handler replaces the XREF one.
					 		objARVHDTM_CUS_CODE.OnBlurEvents = "RefreshData('UGET0082A','VIEW','Txt_ARVHDTM_CUS_CODE');";
					 			objARVHDTM_CUS_CODE.UGET_CODE   = "UGET0082A";
			// Field [BPN_NAME01]
				objVARIABLE_BPN_NAME01.Name  = "Txt_VARIABLE_BPN_NAME01";
     				objVARIABLE_BPN_NAME01.OnBlurEvents   = "" ;
			
						objVARIABLE_BPN_NAME01.Length              = 40;
			
						objVARIABLE_BPN_NAME01.Height              = 0;
			
						objVARIABLE_BPN_NAME01.Decimal_Point       = 0;
			
					objVARIABLE_BPN_NAME01.STATUS_CODE         = "";
			
						objVARIABLE_BPN_NAME01.Compulsory          = false;
			
						objVARIABLE_BPN_NAME01.Caption             = _Captions.Caption(UID_CODE,"lbl_BPN_NAME01");
			
						// Spans 4 columns, so the name takes the rest of the CUS_CODE row.
						objVARIABLE_BPN_NAME01.COLSPAN             = 4;
			
						objVARIABLE_BPN_NAME01.ROWSPAN             = 1;
			
						objVARIABLE_BPN_NAME01.Index               = 109000;
			
						objVARIABLE_BPN_NAME01.NEW_LINE            = false;
			
						objVARIABLE_BPN_NAME01.NEW_CELL            = true;
			
						objVARIABLE_BPN_NAME01.LINE_REVEAL         = false;
			
					oXForm.AddObject(objVARIABLE_BPN_NAME01);
			// Field [IV_NO]
				objARVHDTM_IV_NO.Name  = "Txt_ARVHDTM_IV_NO";
     				objARVHDTM_IV_NO.OnBlurEvents   = "" ;
			
						objARVHDTM_IV_NO.Length              = 12;
			
						objARVHDTM_IV_NO.Height              = 0;
			
						objARVHDTM_IV_NO.Decimal_Point       = 0;
			
					objARVHDTM_IV_NO.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_IV_NO.Compulsory          = true;
			
						objARVHDTM_IV_NO.Caption             = _Captions.Caption(UID_CODE,"lbl_IV_NO");
			
						objARVHDTM_IV_NO.COLSPAN             = 1;
			
						objARVHDTM_IV_NO.ROWSPAN             = 1;
			
						objARVHDTM_IV_NO.Index               = 110000;
			
						objARVHDTM_IV_NO.NEW_LINE            = true;
			
						objARVHDTM_IV_NO.NEW_CELL            = true;
			
						objARVHDTM_IV_NO.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_IV_NO);
			// Field [IV_DATE]
				objARVHDTM_IV_DATE.Name  = "Txt_ARVHDTM_IV_DATE";
     				objARVHDTM_IV_DATE.OnBlurEvents   = "" ;
			
						objARVHDTM_IV_DATE.Length              = 0;
			
						objARVHDTM_IV_DATE.Height              = 0;
			
						objARVHDTM_IV_DATE.Decimal_Point       = 0;
			
					objARVHDTM_IV_DATE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_IV_DATE.Compulsory          = true;
			
						objARVHDTM_IV_DATE.Caption             = _Captions.Caption(UID_CODE,"lbl_IV_DATE");
			
						objARVHDTM_IV_DATE.COLSPAN             = 1;
			
						objARVHDTM_IV_DATE.ROWSPAN             = 1;
			
						objARVHDTM_IV_DATE.Index               = 111000;
			
						objARVHDTM_IV_DATE.NEW_LINE            = false;
			
						objARVHDTM_IV_DATE.NEW_CELL            = true;
			
						objARVHDTM_IV_DATE.LINE_REVEAL         = false;
			
						// Date boxes also get a Title from the single-argument Caption overload,
						// with no screen code.
						objARVHDTM_IV_DATE.Title             = _Captions.Caption("lbl_Date_Column_Title");
			
					oXForm.AddObject(objARVHDTM_IV_DATE);
			// Field [TRANS_DATE]
				objARVHDTM_TRANS_DATE.Name  = "Txt_ARVHDTM_TRANS_DATE";
     				objARVHDTM_TRANS_DATE.OnBlurEvents   = "" ;
			
						objARVHDTM_TRANS_DATE.Length              = 0;
			
						objARVHDTM_TRANS_DATE.Height              = 0;
			
						objARVHDTM_TRANS_DATE.Decimal_Point       = 0;
			
					objARVHDTM_TRANS_DATE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_TRANS_DATE.Compulsory          = true;
			
						objARVHDTM_TRANS_DATE.Caption             = _Captions.Caption(UID_CODE,"lbl_TRANS_DATE");
			
						objARVHDTM_TRANS_DATE.COLSPAN             = 1;
			
						objARVHDTM_TRANS_DATE.ROWSPAN             = 1;
			
						objARVHDTM_TRANS_DATE.Index               = 112000;
			
						objARVHDTM_TRANS_DATE.NEW_LINE            = false;
			
						objARVHDTM_TRANS_DATE.NEW_CELL            = true;
			
						objARVHDTM_TRANS_DATE.LINE_REVEAL         = false;
			
						objARVHDTM_TRANS_DATE.Title             = _Captions.Caption("lbl_Date_Column_Title");
			
					oXForm.AddObject(objARVHDTM_TRANS_DATE);
			// Field [LC_NO]
				objARVHDTM_LC_NO.Name  = "Txt_ARVHDTM_LC_NO";
     				objARVHDTM_LC_NO.OnBlurEvents   = "" ;
			
						objARVHDTM_LC_NO.Length              = 12;
			
						objARVHDTM_LC_NO.Height              = 0;
			
						objARVHDTM_LC_NO.Decimal_Point       = 0;
			
					objARVHDTM_LC_NO.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_LC_NO.Compulsory          = false;
			
						objARVHDTM_LC_NO.Caption             = _Captions.Caption(UID_CODE,"lbl_LC_NO");
			
						objARVHDTM_LC_NO.COLSPAN             = 1;
			
						objARVHDTM_LC_NO.ROWSPAN             = 1;
			
						objARVHDTM_LC_NO.Index               = 113000;
			
						objARVHDTM_LC_NO.NEW_LINE            = true;
			
						objARVHDTM_LC_NO.NEW_CELL            = true;
			
						objARVHDTM_LC_NO.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_LC_NO);
			// Field [LC_AMT]
				objARVHDTM_LC_AMT.Name  = "Txt_ARVHDTM_LC_AMT";
     				objARVHDTM_LC_AMT.OnBlurEvents   = "" ;
			
						objARVHDTM_LC_AMT.Length              = 12;
			
						objARVHDTM_LC_AMT.Height              = 0;
			
						objARVHDTM_LC_AMT.Decimal_Point       = 0;
			
					objARVHDTM_LC_AMT.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_LC_AMT.Compulsory          = false;
			
						objARVHDTM_LC_AMT.Caption             = _Captions.Caption(UID_CODE,"lbl_LC_AMT");
			
						objARVHDTM_LC_AMT.COLSPAN             = 1;
			
						objARVHDTM_LC_AMT.ROWSPAN             = 1;
			
						objARVHDTM_LC_AMT.Index               = 114000;
			
						objARVHDTM_LC_AMT.NEW_LINE            = false;
			
						objARVHDTM_LC_AMT.NEW_CELL            = true;
			
						objARVHDTM_LC_AMT.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_LC_AMT);
			// Field [DUE_DATE]
				objARVHDTM_DUE_DATE.Name  = "Txt_ARVHDTM_DUE_DATE";
     				objARVHDTM_DUE_DATE.OnBlurEvents   = "" ;
			
						objARVHDTM_DUE_DATE.Length              = 0;
			
						objARVHDTM_DUE_DATE.Height              = 0;
			
						objARVHDTM_DUE_DATE.Decimal_Point       = 0;
			
					objARVHDTM_DUE_DATE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_DUE_DATE.Compulsory          = true;
			
						objARVHDTM_DUE_DATE.Caption             = _Captions.Caption(UID_CODE,"lbl_DUE_DATE");
			
						objARVHDTM_DUE_DATE.COLSPAN             = 1;
			
						objARVHDTM_DUE_DATE.ROWSPAN             = 1;
			
						objARVHDTM_DUE_DATE.Index               = 115000;
			
						objARVHDTM_DUE_DATE.NEW_LINE            = false;
			
						objARVHDTM_DUE_DATE.NEW_CELL            = true;
			
						objARVHDTM_DUE_DATE.LINE_REVEAL         = false;
			
						objARVHDTM_DUE_DATE.Title             = _Captions.Caption("lbl_Date_Column_Title");
			
					oXForm.AddObject(objARVHDTM_DUE_DATE);
			// Field [CUS_ORD]
				objARVHDTM_CUS_ORD.Name  = "Txt_ARVHDTM_CUS_ORD";
     				objARVHDTM_CUS_ORD.OnBlurEvents   = "" ;
			
						objARVHDTM_CUS_ORD.Length              = 12;
			
						objARVHDTM_CUS_ORD.Height              = 0;
			
						objARVHDTM_CUS_ORD.Decimal_Point       = 0;
			
					objARVHDTM_CUS_ORD.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_CUS_ORD.Compulsory          = false;
			
						objARVHDTM_CUS_ORD.Caption             = _Captions.Caption(UID_CODE,"lbl_CUS_ORD");
			
						objARVHDTM_CUS_ORD.COLSPAN             = 1;
			
						objARVHDTM_CUS_ORD.ROWSPAN             = 1;
			
						objARVHDTM_CUS_ORD.Index               = 116000;
			
						objARVHDTM_CUS_ORD.NEW_LINE            = true;
			
						objARVHDTM_CUS_ORD.NEW_CELL            = true;
			
						objARVHDTM_CUS_ORD.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_CUS_ORD);
			// Field [DN_NO]
				objARVHDTM_DN_NO.Name  = "Txt_ARVHDTM_DN_NO";
     				objARVHDTM_DN_NO.OnBlurEvents   = "" ;
			
						objARVHDTM_DN_NO.Length              = 12;
			
						objARVHDTM_DN_NO.Height              = 0;
			
						objARVHDTM_DN_NO.Decimal_Point       = 0;
			
					objARVHDTM_DN_NO.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_DN_NO.Compulsory          = false;
			
						objARVHDTM_DN_NO.Caption             = _Captions.Caption(UID_CODE,"lbl_DN_NO");
			
						objARVHDTM_DN_NO.COLSPAN             = 1;
			
						objARVHDTM_DN_NO.ROWSPAN             = 1;
			
						objARVHDTM_DN_NO.Index               = 117000;
			
						objARVHDTM_DN_NO.NEW_LINE            = false;
			
						objARVHDTM_DN_NO.NEW_CELL            = true;
			
						objARVHDTM_DN_NO.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_DN_NO);
			// Field [BANK_IN_DATE]
				objARVHDTM_BANK_IN_DATE.Name  = "Txt_ARVHDTM_BANK_IN_DATE";
     				objARVHDTM_BANK_IN_DATE.OnBlurEvents   = "" ;
			
						objARVHDTM_BANK_IN_DATE.Length              = 0;
			
						objARVHDTM_BANK_IN_DATE.Height              = 0;
			
						objARVHDTM_BANK_IN_DATE.Decimal_Point       = 0;
			
					objARVHDTM_BANK_IN_DATE.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_BANK_IN_DATE.Compulsory          = false;
			
						objARVHDTM_BANK_IN_DATE.Caption             = _Captions.Caption(UID_CODE,"lbl_BANK_IN_DATE");
			
						objARVHDTM_BANK_IN_DATE.COLSPAN             = 1;
			
						objARVHDTM_BANK_IN_DATE.ROWSPAN             = 1;
			
						objARVHDTM_BANK_IN_DATE.Index               = 118000;
			
						objARVHDTM_BANK_IN_DATE.NEW_LINE            = false;
			
						objARVHDTM_BANK_IN_DATE.NEW_CELL            = true;
			
						objARVHDTM_BANK_IN_DATE.LINE_REVEAL         = false;
			
						objARVHDTM_BANK_IN_DATE.Title             = _Captions.Caption("lbl_Date_Column_Title");
			
					oXForm.AddObject(objARVHDTM_BANK_IN_DATE);
			// Field [AR_ODTP_RMKS]
				objARVHDTM_AR_ODTP_RMKS.Name  = "Txt_ARVHDTM_AR_ODTP_RMKS";
     				objARVHDTM_AR_ODTP_RMKS.OnBlurEvents   = "" ;
			
						objARVHDTM_AR_ODTP_RMKS.Length              = 80;
			
						objARVHDTM_AR_ODTP_RMKS.Height              = 0;
			
						objARVHDTM_AR_ODTP_RMKS.Decimal_Point       = 0;
			
					objARVHDTM_AR_ODTP_RMKS.STATUS_CODE         = "ADDNEW,UPDATE";
			
						objARVHDTM_AR_ODTP_RMKS.Compulsory          = false;
			
						objARVHDTM_AR_ODTP_RMKS.Caption             = _Captions.Caption(UID_CODE,"lbl_AR_ODTP_RMKS");
			
						// Spans 8 columns, giving the remarks a full row of its own.
						objARVHDTM_AR_ODTP_RMKS.COLSPAN             = 8;
			
						objARVHDTM_AR_ODTP_RMKS.ROWSPAN             = 1;
			
						objARVHDTM_AR_ODTP_RMKS.Index               = 127000;
			
						objARVHDTM_AR_ODTP_RMKS.NEW_LINE            = true;
			
						objARVHDTM_AR_ODTP_RMKS.NEW_CELL            = true;
			
						objARVHDTM_AR_ODTP_RMKS.LINE_REVEAL         = false;
			
					oXForm.AddObject(objARVHDTM_AR_ODTP_RMKS);
			// Field [AR_DR_AMT]
				objVARIABLE_AR_DR_AMT.Name  = "Txt_VARIABLE_AR_DR_AMT";
     				objVARIABLE_AR_DR_AMT.OnBlurEvents   = "" ;
			
						objVARIABLE_AR_DR_AMT.Length              = 10;
			
						objVARIABLE_AR_DR_AMT.Height              = 0;
			
						objVARIABLE_AR_DR_AMT.Decimal_Point       = 2;
			
					objVARIABLE_AR_DR_AMT.STATUS_CODE         = "";
			
						objVARIABLE_AR_DR_AMT.Compulsory          = false;
			
						objVARIABLE_AR_DR_AMT.Caption             = _Captions.Caption(UID_CODE,"lbl_AR_DR_AMT");
			
						objVARIABLE_AR_DR_AMT.COLSPAN             = 1;
			
						objVARIABLE_AR_DR_AMT.ROWSPAN             = 1;
			
						objVARIABLE_AR_DR_AMT.Index               = 128000;
			
						objVARIABLE_AR_DR_AMT.NEW_LINE            = true;
			
						objVARIABLE_AR_DR_AMT.NEW_CELL            = true;
			
						// The only field with LINE_REVEAL set to true.
						objVARIABLE_AR_DR_AMT.LINE_REVEAL         = true;
			
					oXForm.AddObject(objVARIABLE_AR_DR_AMT);
			// Field [AR_CR_AMT]
				objVARIABLE_AR_CR_AMT.Name  = "Txt_VARIABLE_AR_CR_AMT";
     				objVARIABLE_AR_CR_AMT.OnBlurEvents   = "" ;
			
						objVARIABLE_AR_CR_AMT.Length              = 10;
			
						objVARIABLE_AR_CR_AMT.Height              = 0;
			
						objVARIABLE_AR_CR_AMT.Decimal_Point       = 2;
			
					objVARIABLE_AR_CR_AMT.STATUS_CODE         = "";
			
						objVARIABLE_AR_CR_AMT.Compulsory          = false;
			
						objVARIABLE_AR_CR_AMT.Caption             = _Captions.Caption(UID_CODE,"lbl_AR_CR_AMT");
			
						objVARIABLE_AR_CR_AMT.COLSPAN             = 1;
			
						objVARIABLE_AR_CR_AMT.ROWSPAN             = 1;
			
						objVARIABLE_AR_CR_AMT.Index               = 129000;
			
						objVARIABLE_AR_CR_AMT.NEW_LINE            = false;
			
						objVARIABLE_AR_CR_AMT.NEW_CELL            = true;
			
						objVARIABLE_AR_CR_AMT.LINE_REVEAL         = false;
			
					oXForm.AddObject(objVARIABLE_AR_CR_AMT);
			// Field [DIFF_DET_AMT]
				objVARIABLE_DIFF_DET_AMT.Name  = "Txt_VARIABLE_DIFF_DET_AMT";
     				objVARIABLE_DIFF_DET_AMT.OnBlurEvents   = "" ;
			
						objVARIABLE_DIFF_DET_AMT.Length              = 10;
			
						objVARIABLE_DIFF_DET_AMT.Height              = 0;
			
						objVARIABLE_DIFF_DET_AMT.Decimal_Point       = 2;
			
					objVARIABLE_DIFF_DET_AMT.STATUS_CODE         = "";
			
						objVARIABLE_DIFF_DET_AMT.Compulsory          = false;
			
						objVARIABLE_DIFF_DET_AMT.Caption             = _Captions.Caption(UID_CODE,"lbl_DIFF_DET_AMT");
			
						objVARIABLE_DIFF_DET_AMT.COLSPAN             = 1;
			
						objVARIABLE_DIFF_DET_AMT.ROWSPAN             = 1;
			
						objVARIABLE_DIFF_DET_AMT.Index               = 130000;
			
						objVARIABLE_DIFF_DET_AMT.NEW_LINE            = false;
			
						objVARIABLE_DIFF_DET_AMT.NEW_CELL            = true;
			
						objVARIABLE_DIFF_DET_AMT.LINE_REVEAL         = false;
			
					oXForm.AddObject(objVARIABLE_DIFF_DET_AMT);

			// Loads the custom-field rows for this screen; each row yields one control added after
			// the fixed fields.
			objZZCDF.Process();
			foreach(VContexts vContext in objZZCDF.ZZCDFS)
			{
				// The control type follows CDF_TP_CODE: D gives a date box, L a check box, N a
				// float box, and any other code a text box.
				AComponent       objCDFField;
				
				if (vContext.getValue("CDF_TP_CODE") == "D")
				{
					objCDFField = new WebDateBox() ;
				}
				else 	if (vContext.getValue("CDF_TP_CODE") == "L")
				{
					objCDFField = new WebCheckBox() ;
				}
				else if (vContext.getValue("CDF_TP_CODE") == "N")
				{
					objCDFField = new WebFloatBox() ;
				}
				else 
				{
					objCDFField = new WebTextBox() ;
				}
				// Names follow Txt_CDF_ plus CDF_CODE, so two rows with the same CDF_CODE would
				// give two controls with one name.
				objCDFField.Name              = "Txt_CDF_" + vContext.getValue("CDF_CODE");
				objCDFField.Length            = vContext.getInteger("CDF_LENGTH");
				// Custom fields get Height 1, while the fixed fields use 0.
				objCDFField.Height            = 1 ; 
				objCDFField.Decimal_Point     = vContext.getInteger("DECIMAL_POINT") ;
				objCDFField.STATUS_CODE       = vContext.getValue("STATUS_CODE");
				// Required exactly when the column is not nullable; for example, a row of type N
				// with DECIMAL_POINT 2 and COLUMN_NULLABLE false becomes a required float box with
				// 2 decimals.
				objCDFField.Compulsory        = !vContext.getBoolean("COLUMN_NULLABLE");
				
				// A LABEL_ID picks a translated caption; without one the row's CDF_NAME01 is shown
				// as given.
				if (vContext.getValue("LABEL_ID") != "")
				{
					objCDFField.Caption           = _Captions.Caption(UID_CODE, vContext.getValue("LABEL_ID") ) ;
				}
				else 
				{
					objCDFField.Caption           = vContext.getValue("CDF_NAME01") ;
				}
				
				objCDFField.COLSPAN           = 1;
				objCDFField.ROWSPAN           = 1;
				// Takes its Index straight from ORDINAL, on the same numeric scale as the fixed
				// fields' 102000 to 130000.
				objCDFField.Index             = vContext.getInteger("ORDINAL");
				objCDFField.NEW_LINE          = true;
				objCDFField.NEW_CELL          = true;
				objCDFField.LINE_REVEAL       = false;
				_ZZCDFElect.Add(objCDFField);
				oXForm.AddObject(objCDFField);
			}	
			

			
			// The whole block depends on the SECURITY_CODE access right of the logged-on user for
			// this screen; without it none of these captions reach the form.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true)
			{
				// Captions pair up two per row: NEW_LINE is set on 1, 3, 5, RIGHT, UZADD_DATE and
				// UZCHG_DATE, and each following caption stays on that row.
				objARVHDTM_USECURITY_CODE1.NEW_LINE= true;
				objARVHDTM_USECURITY_CODE1.Name             = "Txt_ARVHDTM_USECURITY_CODE1";
				objARVHDTM_USECURITY_CODE1.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
				// Captions go in through AuthObject rather than AddObject.
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE1);
				
				objARVHDTM_USECURITY_CODE2.Name             = "Txt_ARVHDTM_USECURITY_CODE2";
				objARVHDTM_USECURITY_CODE2.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE2);
				
				objARVHDTM_USECURITY_CODE3.NEW_LINE= true;
				objARVHDTM_USECURITY_CODE3.Name             = "Txt_ARVHDTM_USECURITY_CODE3";
				objARVHDTM_USECURITY_CODE3.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE3);
				
				objARVHDTM_USECURITY_CODE4.Name             = "Txt_ARVHDTM_USECURITY_CODE4";
				objARVHDTM_USECURITY_CODE4.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE4);
				
				objARVHDTM_USECURITY_CODE5.NEW_LINE= true;
				objARVHDTM_USECURITY_CODE5.Name             = "Txt_ARVHDTM_USECURITY_CODE5";
				objARVHDTM_USECURITY_CODE5.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE5);
				
				objARVHDTM_USECURITY_CODE6.Name             = "Txt_ARVHDTM_USECURITY_CODE6";
				objARVHDTM_USECURITY_CODE6.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
				oXForm.AuthObject(objARVHDTM_USECURITY_CODE6);
			
				objARVHDTM_USECURITY_RIGHT.NEW_LINE= true;
				objARVHDTM_USECURITY_RIGHT.Name             = "Txt_ARVHDTM_USECURITY_RIGHT";
				objARVHDTM_USECURITY_RIGHT.Caption          = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objARVHDTM_USECURITY_RIGHT);
				
				objARVHDTM_USTAGE_CODE.NEW_LINE= false;
				objARVHDTM_USTAGE_CODE.Name             = "Txt_ARVHDTM_USTAGE_CODE";
				objARVHDTM_USTAGE_CODE.Caption          = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
				oXForm.AuthObject(objARVHDTM_USTAGE_CODE);
				
				objARVHDTM_UZADD_DATE.NEW_LINE= true;
				objARVHDTM_UZADD_DATE.Name             = "Txt_ARVHDTM_UZADD_DATE";
				objARVHDTM_UZADD_DATE.Caption          = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
				oXForm.AuthObject(objARVHDTM_UZADD_DATE);
				
				objARVHDTM_UZADD_USER.Name             = "Txt_ARVHDTM_UZADD_USER";
				objARVHDTM_UZADD_USER.Caption          = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
				oXForm.AuthObject(objARVHDTM_UZADD_USER);
				
				objARVHDTM_UZCHG_DATE.NEW_LINE= true;
				objARVHDTM_UZCHG_DATE.Name             = "Txt_ARVHDTM_UZCHG_DATE";
				objARVHDTM_UZCHG_DATE.Caption          = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
				oXForm.AuthObject(objARVHDTM_UZCHG_DATE);
				
				objARVHDTM_UZCHG_USER.Name             = "Txt_ARVHDTM_UZCHG_USER";
				objARVHDTM_UZCHG_USER.Caption          = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
				oXForm.AuthObject(objARVHDTM_UZCHG_USER);
			}
			
			// ----- Vfs
			objDATA_VFS_UXDIR_CODE.Name				= "Txt_DATA_VFS_UXDIR_CODE";
			// The VFS directory box gets no text from setValue or getValue in this class.
			objDATA_VFS_UXDIR_CODE.Caption			= _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL			= true ;
			objDATA_VFS_UXDIR_CODE.NEW_LINE			= true ;
			objDATA_VFS_UXDIR_CODE.Index			= 102002 ;
			// HIDDEN keeps this box off the visible layout while it still belongs to the form.
			objDATA_VFS_UXDIR_CODE.STATUS_CODE		= "HIDDEN" ;
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			
			// ------------ Template 
			objARVHDTM_XUID_CODE.NEW_LINE= true;
			objARVHDTM_XUID_CODE.Name             = "Txt_ARVHDTM_XUID_CODE";
			objARVHDTM_XUID_CODE.Caption          = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// The text is fixed here, not taken from the entity.
			objARVHDTM_XUID_CODE.Text             = "UID02205A";
			oXForm.AuthObject(objARVHDTM_XUID_CODE);
			
			_Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// Dependencies are processed and attached before the form goes to the window.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends) ;
			oWindow.AddWebForm(oXForm);
		
			// ---------- Cells Panel	
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION ;
			_WebCellsPanel.Name      = "Wxf";
		    _WebCellsPanel.UID_CODE  = UID_CODE;
		    _WebCellsPanel.USQL_CODE   = "QID02205A";

		    _WebCellsPanel.STATUS_CODE = "VIEW";
		    _WebCellsPanel.IsRender    = true;
		    _WebCellsPanel.DbName      = DbName ;

			// Fifteen rows per page.
			_WebCellsPanel.PageSize               = 15;
			
			_WebCellsPanel.OnInit(objHttpContext);

			// Set after the panel's OnInit, so that call runs with the earlier value of
			// WxfLook_Up.
			_WebCellsPanel.WxfLook_Up = true;
			
			// USQL_CODE is set just above, so this passes here; Render applies the same test
			// before adding a filter.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			
			oWindow.DbName = DbName;
			// Runs last, after the panels, lookup, form and cells panel have all been added to the
			// window.
			oWindow.OnInit(objHttpContext);
			
		}

		/// <summary>
		/// Needs OnInit first: it uses Trans, oWindow and the configured cells panel, and writes
		/// the view codes read in OnInit back into the status data.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter) 
		{
			// Passes the cells panel's current view status and this view's stage to the tab
			// panels.
			objWebPanels.setValue(UID_CODE, "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels[UID_CODE, "stage"]	 = ZZVIEW_STAGEU_CODE ;
			
			dbToolbar objdbToolbar = new dbToolbar();
			// The BASIC button set is built against the entity's DATA_STATUS_CODE, not the view's
			// DATA_STATUS_CODE property.
			objdbToolbar.BTNS_CODE               = "BASIC;" ;
			objdbToolbar.UID_CODE                = UID_CODE;
			objdbToolbar.Trans                   = Trans;
			objdbToolbar.DATA_STATUS_CODE        = _UID02205AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			// Only these buttons go to the window through AddToolBar below.
			objWebBTNS = objdbToolbar.XWebBTNS;
			
			ZZBTNS ZZBTNS    						=	new ZZBTNS();
			// Function buttons come from the UID02205A_FUNS and Basic_VFS sets under the FUNS
			// class.
			ZZBTNS.BTNS_CODE     	= "UID02205A_FUNS;"+"Basic_VFS" ;
		    ZZBTNS.UID_CODE         = UID_CODE;
			ZZBTNS.BTN_CLASS_CODE	= "FUNS";
		    ZZBTNS.Trans            = Trans;
		    ZZBTNS.DATA_STATUS_CODE = _UID02205AEntity.DATA_STATUS_CODE;
			ZZBTNS.Process();
			
			
 			if (ZZBTNS.BTNS != null)
 			{
 			}
			
			ZZBTNS  ZZPrintBTNS =    new ZZBTNS();
			// Print buttons use the ADVANCE set plus the screen code, and, unlike the other two
			// sets, receive the view stage.
			ZZPrintBTNS.BTNS_CODE     	 = "ADVANCE;" + UID_CODE ;
		    ZZPrintBTNS.UID_CODE         = UID_CODE;
			ZZPrintBTNS.BTN_CLASS_CODE	 = "PRINT";
			ZZPrintBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE; 
		    ZZPrintBTNS.Trans            = Trans;
		    ZZPrintBTNS.DATA_STATUS_CODE = _UID02205AEntity.DATA_STATUS_CODE;
				ZZPrintBTNS.Process();
			if (ZZPrintBTNS.BTNS != null)
 			{
 			}
 			
			oWindow.AddToolBar(objWebBTNS);
 			
			//วางค่าที่ Object Field 
				objARVHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE ;
				
			// -------------- Templage
			_STATUS_DATA["ZZVIEW_STATUS_CODE"]  = ZZVIEW_STATUS_CODE;
			// Puts the view status and stage back into the status data the window receives, where
			// OnInit reads them.
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"]  = ZZVIEW_STAGEU_CODE;
			
			// ------------------ Lets-Pump-it-up!!!
			oWindow.VIEW_STATUS_CODE  = ZZVIEW_STATUS_CODE ;
			// The window and the cells panel receive the same status and stage codes, so both
			// render the same view.
			oWindow.VIEW_STAGEU_CODE  = ZZVIEW_STAGEU_CODE ;
			

			// ------------------ Lets-feed-Pump-it-up!!!
			_WebCellsPanel.Trans   	     		 = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE  = ZZVIEW_STATUS_CODE ;
			_WebCellsPanel.VIEW_STAGEU_CODE  = ZZVIEW_STAGEU_CODE ;
			// The event arguments loaded in OnInit reach the cells panel only here.
			_WebCellsPanel.ZZEventArgs  	 = ZZEventArgs ;
			
			
			// The entity's PK_DATA tells the cells panel which record is current.
			_WebCellsPanel.Pointer_Value     = _UID02205AEntity.PK_DATA ;   

			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Quick find runs only when both a column choice and a search text are present;
				// otherwise the panel runs unfiltered.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Built from the same twelve keys OnInit adds as options, each preceded by a
					// semicolon, so the string starts with ;ARVHDTM.AR_NO.
					string chk = "";
						chk += ";ARVHDTM.AR_NO";
						chk += ";ARVHDTM.COMP_CODE";
						chk += ";ARVHDTM.ODTP_STATUS";
						chk += ";ARVHDTM.ODTP_CODE";
						chk += ";ARVHDTM.CCY_CODE";
						chk += ";ARVHDTM.CUS_CODE";
						chk += ";ARVHDTM.IV_NO";
						chk += ";ARVHDTM.LC_NO";
						chk += ";ARVHDTM.LC_AMT";
						chk += ";ARVHDTM.CUS_ORD";
						chk += ";ARVHDTM.DN_NO";
						chk += ";ARVHDTM.AR_ODTP_RMKS";
					// Logs the chosen column text at error level each time a search is made.
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					
					// A column text containing a semicolon is treated as a list and searched in
					// any-column mode as given.
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						// Example: ZZWebOption ";ARVHDTM.IV_NO;ARVHDTM.DN_NO" with ZZLookup "123"
						// passes both columns and the text 123 in ZZLOOKUP_ANY_COLUMN mode.
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN" , _WebOption.Text  ,_WebLookup.Text  );
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN" )
					{
						// Choosing ZZLOOKUP_ANY_COLUMN itself expands to the full twelve-column
						// list in chk.
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN" , chk  ,_WebLookup.Text  );
					}
					else
					{
						// A single column such as ARVHDTM.IV_NO goes through with an empty mode.
						_WebCellsPanel.AddXWhereClause("" , _WebOption.Text  ,_WebLookup.Text  );
					}
				}
			}
			
			// Must follow the where clause and pointer value above so the panel's query sees them.
			_WebCellsPanel.Process();

			// The window receives the status data, the exceptions and Trans just before it
			// renders.
			oWindow.WindowsStatus  = _STATUS_DATA;	
			oWindow.UID_CODE 		= "UID02205A";
			oWindow.Template 		= "";
			
			oWindow.Trans			= Trans;
			oWindow.Exceptions		= Exceptions;
			// Writes the whole window, including the form, panels, toolbar and cells panel, to the
			// given writer.
			oWindow.Render(objTextWriter);
		}
		
		/// <summary>
		/// Swapping the entity changes what getValue shows and which DATA_STATUS_CODE and PK_DATA
		/// Render uses.
		/// </summary>
		public UID02205AE  Entity         { get { return _UID02205AEntity  ; } set { _UID02205AEntity = value ; } }

		/// <summary>
		/// Set this and ZZWebOption before Render to filter the cells panel.
		/// </summary>
		public string ZZLookup    { get { return _WebLookup.Text ; }    set { _WebLookup.Text     = value ; } }
		
		public string ZZWebOption { get { return _WebOption.Text ; }    set { _WebOption.Text     = value ; } }
		
		/// <summary>
		/// OnInit replaces this with the dbTab panels, so a value set before OnInit is lost.
		/// </summary>
		public WebPanels ZZPanels { get { return objWebPanels ; }      set { objWebPanels      = value ; } }
											
		public string DbName      { get { return _DbName ; }           set { _DbName           = value ; } }
		/// <summary>
		/// Overwritten in OnInit from the status data, so callers cannot choose the live block
		/// before OnInit.
		/// </summary>
		public string ZZLiveBlock { get { return _ZZLiveBlock ; } 	   set { _ZZLiveBlock      = value ; } }
		/// <summary>
		/// Overwritten in OnInit with the live block's LOGON_ID; that value drives the security
		/// access check.
		/// </summary>
		public string ZZLOGON_ID  { get { return _ZZLOGON_ID ; } 	   set { _ZZLOGON_ID      = value ; } }
		
		//--------สถานะของการแสดงผล
		public string ZZEventOpts         { get { return _ZZEventOpts    ; }      set { _ZZEventOpts         = value ; } }
		/// <summary>
		/// Loaded in OnInit and passed on in Render, so a caller can change the view between the
		/// two calls.
		/// </summary>
		public string ZZVIEW_STATUS_CODE  { get { return _ZZVIEW_STATUS_CODE ; }   set { _ZZVIEW_STATUS_CODE  = value ; } }
		public string ZZVIEW_STAGEU_CODE  { get { return _ZZVIEW_STAGEU_CODE ; }   set { _ZZVIEW_STAGEU_CODE  = value ; } }
		
		/// <summary>
		/// Filled in OnInit from the status data; nothing else in this class reads the event status
		/// or stage.
		/// </summary>
		public string ZZEventStatus       { get { return _ZZEventStatus  ; }      set { _ZZEventStatus       = value ; } }
		public string ZZEventStage        { get { return _ZZEventStage   ; }      set { _ZZEventStage        = value ; } }
		/// <summary>
		/// Read from the status data in OnInit and passed to the cells panel in Render.
		/// </summary>
		public string ZZEventArgs         { get { return _ZZEventArgs    ; }      set { _ZZEventArgs         = value ; } }
		
		//--------ตัวบ่งบอก
		public string LOGON_LANG  		  { get { return _LOGON_LANG ; } 	    set { _LOGON_LANG         = value ; } }
		
		/// <summary>
		/// Only stored; nothing in this class reads it.
		/// </summary>
		public string ATVT_CODE     	  { get { return _ATVT_CODE ; } 	    set { _ATVT_CODE          = value ; } }
		
		//------------------DataStatus
		public string DATA_STATUS_CODE    { get { return _DATA_STATUS_CODE ; } set { _DATA_STATUS_CODE  = value ; } }
		
	}     
}
