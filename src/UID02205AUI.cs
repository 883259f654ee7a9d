/*
 * Handles one request for form UID02205A by linking the view object, which reads and renders the
 * page, to the business object, which loads and saves UID02205AE records. OnInit must run first,
 * because Process opens its context on the DbName that OnInit copies from the view. Process then
 * creates a writable StreamContext, shares it with the business object and calls base.Process. The
 * On* handlers commit through that same Trans, and Render pushes values back to the view at the
 * end. Each handler sends the view's entity to the business object, accepts the result only on
 * success, and always copies the returned exceptions to the view.
 */
using System;
using System.Linq;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Host.Common;
using Ixlelin.Framework.Business;
using Ixlelin.LogisticObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;

namespace Ixlelin.UserPanel
{
    public class UID02205AUI : BaseAction
    {
        /// <summary>
        /// One instance serves the whole request, so the UDEF_CODE and Data entries set in
        /// OnRetrieve stay in place and are seen by later calls on this object.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02205AM _UID02205AM = new UID02205AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();
        private UID02205AV _UID02205AV = new UID02205AV();
        /// <summary>
        /// ZFILE_NAME is passed as the first argument to every ZZTrace call here, which tags each
        /// log line with this name.
        /// </summary>
        private const string ZFILE_NAME = "UID02205AC";
        private const string IXLELIN_EDITION = "MIN"; // MIN,MAS
        public UID02205AUI()
        {
        }
        /// <summary>
        /// oEntity is whatever the view's Entity getter returns. The PICKUP and ACTIVETAB branches
        /// set its AR_NO before it goes to Retrieves.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            // UDEF_CODE is set before any branching so Retrieves sees the code. A code matching
            // none of the three branches, such as the "NEXT" from OnDelete, goes straight to
            // Retrieves with unchanged lookup data.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02205AE oEntity = _UID02205AV.Entity;
            // multi transaction code for lookup 
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02205AV.ZZWebOption != "") // 特别订制LOOKUP
                {
                    // A non-empty ZZWebOption is passed on directly as one column name. The marker
                    // ZZLOOKUP_ANY_COLUMN is instead expanded below into a list of columns.
                    if (_UID02205AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02205AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02205AV.ZZWebOption;

                        // Lookup text and column are saved in ZZPanels under "UID02205A" so the
                        // ACTIVETAB branch can restore them on a later request.
                        _UID02205AV.ZZPanels["UID02205A", "lookup"] = _UID02205AV.ZZLookup;
                        _UID02205AV.ZZPanels["UID02205A", "column"] = _UID02205AV.ZZWebOption;
                    }
                    else
                    {
                        // Each line prepends ';', so after two lines the value is
                        // ";ARVHDTM.AR_NO;ARVHDTM.COMP_CODE". The list holds exactly the string
                        // properties mapped to ARVHDTM and omits the date and decimal columns.
                        string strColumns = "";

                        strColumns += ";ARVHDTM.AR_NO";
                        strColumns += ";ARVHDTM.COMP_CODE";
                        strColumns += ";ARVHDTM.ODTP_STATUS";
                        strColumns += ";ARVHDTM.ODTP_CODE";
                        strColumns += ";ARVHDTM.CCY_CODE";
                        strColumns += ";ARVHDTM.CUS_CODE";
                        strColumns += ";ARVHDTM.IV_NO";
                        strColumns += ";ARVHDTM.LC_NO";
                        strColumns += ";ARVHDTM.LC_AMT";
                        strColumns += ";ARVHDTM.CUS_ORD";
                        strColumns += ";ARVHDTM.DN_NO";
                        strColumns += ";ARVHDTM.AR_ODTP_RMKS";
                        

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02205AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = strColumns;

                        _UID02205AV.ZZPanels["UID02205A", "lookup"] = _UID02205AV.ZZLookup;
                        // The panel stores the marker, not the expanded list, so a restored
                        // ZZWebOption sends the next LOOKUP back through this branch.
                        _UID02205AV.ZZPanels["UID02205A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else //WebLookup
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02205AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "AR_NO";

                    _UID02205AV.ZZPanels["UID02205A", "lookup"] = _UID02205AV.ZZLookup;
                    // The panel column is set to "AR_NO", the column searched, so ACTIVETAB
                    // restores ZZWebOption to it.
                    _UID02205AV.ZZPanels["UID02205A", "column"] = "AR_NO";
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // lookup entity 
                Spliter zzEventOpts = new Spliter(_UID02205AV.ZZEventOpts);
                // Pairs are separated by '|' and each key from its value by '='; DecodeBase64 is
                // set. These settings must come before Split, which does the parsing.
                zzEventOpts.Separator = '|';
                zzEventOpts.Separatorb = '=';
                zzEventOpts.DecodeBase64 = true;
                zzEventOpts.Split();

				oEntity.AR_NO = zzEventOpts["AR_NO"]; //embedded primary key
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // ACTIVETAB reads back the lookup, column and stage saved under "UID02205A", plus
                // the record key stored as "XAR_NO", so that Retrieves reloads that record.
                _UID02205AV.ZZLookup = _UID02205AV.ZZPanels["UID02205A", "lookup"];
                _UID02205AV.ZZWebOption = _UID02205AV.ZZPanels["UID02205A", "column"];
                _UID02205AV.ZZEventStage = _UID02205AV.ZZPanels["UID02205A", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID02205AV.ZZPanels.getVContexts("UID02205A", "view_status");

                oEntity.AR_NO = _UID02205AV.ZZPanels["UID02205A", "XAR_NO"];
            }

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 " );

            UID02205AE oReturn = _UID02205AM.Retrieves(_XEventArgs, oEntity); // oEntity

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oReturn.DATA_STATUS_CODE);
            // Each returned exception is logged with its Name, Logistic and Refx values, followed
            // by the total count.
            foreach (LogisticException ex in oReturn.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oReturn.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, oReturn.AR_NO);

            // verified status 
            if (cDefined_Code == "LOOKUP")
            {
                if (oReturn.DATA_STATUS_CODE == "Verified")
                {
                    _UID02205AV.Entity = oReturn;
                    _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                    _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
                }
            }
            else
            {
                if (oReturn.DATA_STATUS_CODE == "Verified")
                {
                    _UID02205AV.Entity = oReturn;
                    _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                    _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
                }
            }
            // Exceptions are copied even when the result was not "Verified", so errors from a
            // rejected retrieve still reach the view.
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void OnDefault()
        {
            // When the result has any exception, no commit happens here and the view keeps its own
            // entity. Only the exceptions are passed on.
            UID02205AE oReturn = _UID02205AM.Default(_UID02205AV.Entity); // oEntity

            if (oReturn.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02205AV.Entity = oReturn;
                _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
            }
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void OnUpdate()
        {
            // OnUpdate follows the same pattern as OnDefault, with the status and each exception
            // traced before the commit decision.
            UID02205AE oReturn = _UID02205AM.Update(_UID02205AV.Entity); // oEntity

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oReturn.DATA_STATUS_CODE);
            foreach (LogisticException ex in oReturn.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oReturn.Exceptions.Count);

            if (oReturn.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02205AV.Entity = oReturn;
                _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
            }
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void OnAddNew()
        {
            // OnAddNew follows the same pattern as OnUpdate: trace, then commit and adopt the
            // result only when the exception list is empty.
            UID02205AE oReturn = _UID02205AM.AddNew(_UID02205AV.Entity); // oEntity

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oReturn.DATA_STATUS_CODE);
            foreach (LogisticException ex in oReturn.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oReturn.Exceptions.Count);

            if (oReturn.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02205AV.Entity = oReturn;
                _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
            }
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void OnDelete()
        {
            // After a successful delete, OnRetrieve("NEXT") reloads the view. The status and stage
            // codes are then set whether or not that retrieve came back "Verified".
            UID02205AE oReturn = _UID02205AM.Delete(_UID02205AV.Entity); // oEntity

            if (oReturn.Exceptions.Count == 0)
            {
                Trans.Commit();

                this.OnRetrieve("NEXT");
                _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;
            }
            // This overwrites the exceptions that the nested OnRetrieve assigned, so the view
            // shows only the delete's errors.
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // The action code, defined code, current view status and sender name all go into the
            // shared event arguments before UserDefine. This handler never calls Trans.Commit.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = this._UID02205AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02205A";

            UID02205AE oReturn = _UID02205AM.UserDefine(_XEventArgs, _UID02205AV.Entity);

            if (oReturn.Exceptions.Count == 0)
            {
                _UID02205AV.Entity = oReturn;
                _UID02205AV.ZZVIEW_STATUS_CODE = _UID02205AV.ZZEventStatus;
                _UID02205AV.ZZVIEW_STAGEU_CODE = _UID02205AV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02205AV.Exceptions = oReturn.Exceptions;
        }
        public override void Process()
        {
            try
            {
                // A new context is opened for each Process call and made writable before the
                // business object receives it. Initialize runs only after Trans and ZZLiveBlock
                // are set.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02205AM.Trans = Trans;     
                _UID02205AM.ZZLiveBlock = _UID02205AV.ZZLiveBlock;
                _UID02205AM.Initialize();
                
                base.Process();
    
				ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ex)
            {
                // A LogisticException is added unchanged. Any other exception is wrapped in a
                // LogisticException built from "UID02205A" and the message.
                _UID02205AV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                // The rollback has its own try so that a failure there is only logged and does not
                // replace the exception already recorded.
                try
                {
                    Trans.RollBack();
                }
                catch (Exception ex1)
                {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            }
            catch (Exception ex)
            {
                _UID02205AV.Exceptions.Add(new LogisticException("UID02205A", ex.Message));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception ex1)
                {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            }
            finally
            {
                // Close runs on success and on failure alike, after any commit or rollback made
                // above.
                Trans.Close();

                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view is initialised from the HttpContext first, because the database name, event
            // arguments, status code and logon id are copied from it next.
            _UID02205AV.OnInit(objHttpContext);

            // StreamContext.DataBase
            this.DbName = _UID02205AV.DbName; // cDbName - from Server.
            this.ZZEventArgs = _UID02205AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02205AV.ZZVIEW_STATUS_CODE;

            _UID02205AM.ZZLOGON_ID = _UID02205AV.ZZLOGON_ID;
            _UID02205AV.setValue();
        }

        public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {
            // getValue is called on the view before the view writes its output.
            _UID02205AV.getValue();
            _UID02205AV.Render(objTextWriter);
        }
    }
}
