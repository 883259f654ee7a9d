/*
 * Validates, defaults, lists, browses, adds, updates and deletes receivable header rows stored as
 * ARVHDTMEntity (table ARVHDTM), and sums their ARVDTLM detail amounts into debit and credit
 * totals for the screen. Initialize must run first, because it hands the base class's transaction,
 * live block and logon id to the helper objects that every other method uses. AddNew and Update
 * call Verify and stop as soon as _Entity.Exceptions holds anything. Master lookups for company,
 * order type, currency and customer share the scratch fields objRetrieveEntity, objCondition and
 * objEntityContainer, and each points _DataPermission.TABLE_NAME at its own table. Most failures
 * come back as LogisticException entries on the entity, but a failed status check is thrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;

//Common Library (Ixlelin.Framework.dll)
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

//StreamObject Library (Dot.StreamObject.dll)
using Dot.StreamObject;

//Entity Library (Ixlelin.Entity.dll)
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Class UID02205AM 的摘要描述。
    /// </summary>
    public class UID02205AM : BLogic
    {
        /// <summary>
        /// The defaults helper gets the screen code here, in the constructor. The transaction and
        /// logon id are given to it later, in Initialize.
        /// </summary>
        public UID02205AM()
        {
			objDefault.UID_CODE = "UID02205A";
		}

		/// <summary>
		/// Call this once after the base class's Trans, ZZLiveBlock and ZZLOGON_ID are set, and
		/// before any other method. This class gives the helpers their transaction and logon id
		/// nowhere else.
		/// </summary>
		public void Initialize()
        {
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DataPermission.Trans = this.Trans;
			// Later lookups point TABLE_NAME at the master tables and leave it there. Retrieves,
			// AddNew, Update and Delete set it back to ARVHDTM before they use it for the headers.
			_DataPermission.TABLE_NAME = "ARVHDTM";
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			// This loads the data rights for the header table once. AddNew runs DataAccessRight
			// again, just before it reads ACCESS_AUTH for the security codes it stamps on a new
			// row.
			_DataPermission.DataAccessRight();
			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DocsPermission.Trans = this.Trans;
			_Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			_Setting.Trans = this.Trans;
		}

		/// <summary>
		/// 檢核。
		/// </summary>
		public UID02205AE Verify(UID02205AE _Entity)
        {
            // AR_NO must be non-null here, because Trim is called on it before any check. The
            // trimmed key is what the status lookup at the end of this method compares.
            _Entity.AR_NO = _Entity.AR_NO.Trim();

            //------------------------------------------------------------------------
            //檢查必填欄位
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                // Each missing required field adds its own DataMiss entry and checking goes on.
                // One call therefore reports every blank field together instead of stopping at the
                // first.
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.XCHG_RATE))
			{
				_Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.CUS_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.IV_NO))
			{
				_Entity.Exceptions.Add(new LogisticException("IV_NO", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.IV_DATE))
			{
				_Entity.Exceptions.Add(new LogisticException("IV_DATE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.TRANS_DATE))
			{
				_Entity.Exceptions.Add(new LogisticException("TRANS_DATE", "DataMiss", ""));
			}

			if (Util.IsNullOrEmpty(_Entity.DUE_DATE))
			{
				_Entity.Exceptions.Add(new LogisticException("DUE_DATE", "DataMiss", ""));
			}

			// A master lookup runs only when its field is filled, so a blank field yields just
			// DataMiss and never a second DataNotFd. AccessCondition adds the user's row filter
			// for that master table. A code the user may not see gives an empty container and is
			// reported as DataNotFd, the same as a code that does not exist.
			if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
				_DataPermission.TABLE_NAME = "ZNCOMPTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
                    //NOTE: 公司未存檔，但彈跳選項卻有出現。因此，當Y檢核失敗，提示使用者。
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
				}
				else
				{
					ZNCOMPTMEntity oEntity = (ZNCOMPTMEntity)objEntityContainer[0];
					// A row that comes back but is not Verified is treated as not found. When it
					// is Verified, the field is overwritten with the code as stored in the master
					// table.
					if (oEntity.Verified)
					{
						_Entity.COMP_CODE = oEntity.COMP_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.ODTP_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
				_DataPermission.TABLE_NAME = "ZUODTPTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
                    //NOTE: 業務單別未存檔，但彈跳選項卻有出現。因此，當Y檢核失敗，提示使用者。
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
				}
				else
				{
					ZUODTPTMEntity oEntity = (ZUODTPTMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.ODTP_CODE = oEntity.ODTP_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
                    //NOTE: 幣別未存檔，但彈跳選項卻有出現。因此，當Y檢核失敗，提示使用者。
                    _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
				}
				else
				{
					CCYRTBMEntity oEntity = (CCYRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CCY_CODE = oEntity.CCY_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
					}
				}
			}
			// The customer code is matched against BPN_CODE in the business-partner master, and
			// the stored BPN_CODE is written back into CUS_CODE.
			if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME = "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
                    //NOTE: 業務夥伴未存檔，但彈跳選項卻有出現。因此，當Y檢核失敗，提示使用者。
                    _Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
				}
				else
				{
					BPNRTBMEntity oEntity = (BPNRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CUS_CODE = oEntity.BPN_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
					}
				}
			}
			{
			    // The existing header is read by AR_NO without any permission filter. When no row
			    // matches, as for a number not yet saved, the status check is skipped.
			    objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.ARVHDTMEntity));
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("AR_NO",_Entity.AR_NO);
			    Dot.StreamObject.EntityObject oEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
			    if (oEntity != null)
			    {
			        Ixlelin.Entity.ARVHDTMEntity EntityHd = (Ixlelin.Entity.ARVHDTMEntity) oEntity;
			        Ixlelin.Framework.ZZStatusCheck StatusCheck = new Ixlelin.Framework.ZZStatusCheck();
			        StatusCheck.Trans = this.Trans;
			        // ZZStatusCheck decides whether the action in ATVT_CODE is allowed from the
			        // row's saved ODTP_STATUS. Callers must set ATVT_CODE before calling Verify. A
			        // refusal throws instead of adding to Exceptions, so the whole call aborts,
			        // and the stored status goes along as the detail.
			        if (!StatusCheck.Validate("ODTP_CODE_HD", EntityHd.ODTP_STATUS, _Entity.ATVT_CODE))
			        {
			            throw new LogisticException("ODTP_STATUS", StatusCheck.Caption, EntityHd.ODTP_STATUS);
                    }
			    }
            }
            // The instance passed in is changed in place and also returned.
            return _Entity;
        }

		/// <summary>
		/// 檢核(多筆)。
		/// </summary>
		public List<UID02205AE> Verify(List<UID02205AE> _Entitys)
        {
            // Items are verified in list order, and the new list holds the same instances. If one
            // item's status check throws, the loop stops there and the items before it stay
            // changed.
            List <UID02205AE> _Entitys2 = new List <UID02205AE>();
            foreach (UID02205AE _Entity in _Entitys)
            {
                _Entitys2.Add(Verify(_Entity));
            }
			return _Entitys2;
        }

		/// <summary>
		/// 預設。
		/// </summary>
		public UID02205AE Default(UID02205AE _Entity)
        {
			// Each field passes its name and current value to objDefault.getDefault. Whatever
			// comes back replaces the field, before the currency and customer fill-ins below run.
			_Entity.AR_NO = objDefault.getDefault("AR_NO", _Entity.AR_NO);

			_Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);

			_Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);

			_Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);

			_Entity.CCY_CODE = objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);

			_Entity.XCHG_RATE = objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);

			_Entity.CUS_CODE = objDefault.getDefault("CUS_CODE", _Entity.CUS_CODE);

			_Entity.BPN_NAME01 = objDefault.getDefault("BPN_NAME01", _Entity.BPN_NAME01);

			_Entity.IV_NO = objDefault.getDefault("IV_NO", _Entity.IV_NO);

			_Entity.IV_DATE = objDefault.getDefault("IV_DATE", _Entity.IV_DATE);

			_Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);

			_Entity.LC_NO = objDefault.getDefault("LC_NO", _Entity.LC_NO);

			_Entity.LC_AMT = objDefault.getDefault("LC_AMT", _Entity.LC_AMT);

			_Entity.DUE_DATE = objDefault.getDefault("DUE_DATE", _Entity.DUE_DATE);

			_Entity.CUS_ORD = objDefault.getDefault("CUS_ORD", _Entity.CUS_ORD);

			_Entity.DN_NO = objDefault.getDefault("DN_NO", _Entity.DN_NO);

			_Entity.BANK_IN_DATE = objDefault.getDefault("BANK_IN_DATE", _Entity.BANK_IN_DATE);

			_Entity.AR_ODTP_RMKS = objDefault.getDefault("AR_ODTP_RMKS", _Entity.AR_ODTP_RMKS);

			_Entity.AR_DR_AMT = objDefault.getDefault("AR_DR_AMT", _Entity.AR_DR_AMT);

			_Entity.AR_CR_AMT = objDefault.getDefault("AR_CR_AMT", _Entity.AR_CR_AMT);

			_Entity.DIFF_DET_AMT = objDefault.getDefault("DIFF_DET_AMT", _Entity.DIFF_DET_AMT);

			//------------------------------------------------------------------------
			//若『CCY_CODE』不是空值，則自動填入其他欄位資料
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
			// The currency lookup runs after the defaults. A Verified currency therefore replaces
			// any defaulted XCHG_RATE with the master's rate. Not found or unverified leaves the
			// fields as they are and adds no exception, unlike Verify.
			if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					CCYRTBMEntity oEntity = (CCYRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CCY_CODE = oEntity.CCY_CODE;
						_Entity.XCHG_RATE = oEntity.XCHG_RATE;
					}
					else
					{
					}
				}
				else
				{
				}
			}

			//------------------------------------------------------------------------
			//若『CUS_CODE』不是空值，則自動填入其他欄位資料
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
			// A Verified customer fills BPN_NAME01 from the partner master, overwriting a
			// defaulted name. A miss changes nothing and reports nothing.
			if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME = "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					BPNRTBMEntity oEntity = (BPNRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CUS_CODE = oEntity.BPN_CODE;
						_Entity.BPN_NAME01 = oEntity.BPN_NAME01;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			return _Entity;
		}

		/// <summary>
		/// 預設(多筆)。
		/// </summary>
		public List<UID02205AE> Default(List<UID02205AE> _Entitys)
        {
            // Same pattern as the list form of Verify: items are handled in order and the same
            // instances are returned in a new list.
            List <UID02205AE> _Entitys2 = new List <UID02205AE>();
            foreach (UID02205AE _Entity in _Entitys)
            {
                _Entitys2.Add(Default(_Entity));
            }
			return _Entitys2;
        }

        #region Search。
		/// <summary>
		/// 搜尋。
		/// </summary>
		public UID02205AE Search(XEventArgs objEventArgs, UID02205AE _Entity)
        {
            //Doc.權限判定
            if (!_DocsPermission.AccessRight("UID02205A", ZZLOGON_ID, "ACCESS"))
            {
                // Without ACCESS right the entity comes back with this one entry and no Wxf grid.
                _Entity.Exceptions.Add(new LogisticException("UID02205A", "NotAccessRight"));
                return _Entity;
            }

            //Doc.運用子動態語法檔
            Ixlelin.Framework.ZZSQLStatement ClsSQL = new Ixlelin.Framework.ZZSQLStatement();
            ClsSQL.Trans = this.Trans;
            ClsSQL.UID_CODE = "UID02205A";
            ClsSQL.ZZLiveBlock = this.ZZLiveBlock;
            // The statement's row limit is one more than the page size, so Top 20 asks for up to
            // 21 rows. Every row that is read is copied into the Wxf grid.
            ClsSQL.Restrict = objEventArgs.Top + 1;
            ClsSQL.Process("QID02205A");

            ZZQLite ZQL = ClsSQL.oZZQLite;
            // Up to three filter pairs come from the event data: T1/V1, T2/V2 and T3/V3. All three
            // calls pass an empty string as the first argument.
            ZQL.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            ZQL.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            ZQL.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make must run after every AddXWhereClause, since SQLStatement and Parameters are
            // read from ZQL only after it.
            ZQL.Make();

            //------------------------------------------------------------------------
            //執行QUERY_ROWS
            QueryRows QR = new QueryRows(this.Trans);
            QR.CommandText = ZQL.SQLStatement;
            QR.Parameters = ZQL.Parameters;
            // The reader reads the same page size plus one row as Restrict above.
            QR.Top = objEventArgs.Top + 1;
            QR.Open();

            Dot.StreamObject.Wxf XWxf = new Dot.StreamObject.Wxf();
            // Grid columns are declared between XDeclareStart and XDeclareFinal, one for each
            // AttributeMapping, before the first AddNew row.
            XWxf.XDeclareStart();

			foreach (Dot.StreamObject.AttributeMapping oAttributeMapping in ZQL.AttributeMappings)
			{
				XWxf.XDeclare(oAttributeMapping);
			}

			XWxf.XDeclareFinal();

			string XKey;
			Ixlelin.Framework.ZZCOLUMN Column = new Ixlelin.Framework.ZZCOLUMN();
			Column.Trans = this.Trans;
 
			while (!QR.EOF)
			{
				//Reset Key
				XKey = "";
				XWxf.AddNew();
                int i = 0;
                // The reader is read by position. Column i of the result must match the i-th
                // AttributeMapping, so the select list and the mapping list have to stay in the
                // same order.
                foreach (Dot.StreamObject.AttributeMapping mapping in ZQL.AttributeMappings)
                {
                    object oValue = QR[i];
                    XWxf[mapping.Name] = oValue;

                    // getDefault loads the metadata for this table and column so that
                    // PK_COLUMN_BIT can be read. The lookup repeats for every column of every row.
                    Column.getDefault(mapping.TableName, mapping.ColumnName);
                    if (Column.PK_COLUMN_BIT)
                    {
                        if (XKey != "")
                        {
                            XKey = XKey + "|";
                        }
                        // Each primary-key column adds Base64 of "name=value". For a row keyed
                        // only by AR_NO = A1, PK_DATA is the encoding of "AR_NO=A1". With two key
                        // columns the two encodings are joined with "|", a character the Base64
                        // alphabet does not use.
                        XKey = XKey + ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + oValue);
                    }
                    ++i;
                }
				// A row whose mapped columns include no key column gets an empty PK_DATA.
				XWxf.PK_DATA = XKey;
				XWxf.Update();
				QR.MoveNext();
			}
			QR.Close();

			_Entity.Wxf = XWxf;
			return _Entity;
		}  
		#endregion

		#region Retrieves。
		/// <summary>
		/// 查詢。
		/// </summary>
        public UID02205AE Retrieves(XEventArgs objEventArgs, UID02205AE _Entity)
		{
			//------------------------------------------------------------------------
			//Doc.權限判定
			if (!this._DocsPermission.AccessRight("UID02205A", ZZLOGON_ID, "ACCESS"))
			{
				// Browsing needs the same ACCESS right as Search. Without it, no query runs.
				_Entity.Exceptions.Add(new LogisticException("UID02205A", "NotAccessRight"));
				return _Entity;
			}

			//------------------------------------------------------------------------
			//準備結果 List<>
			List<UID02205AE> _Entitys = new List<UID02205AE>();

			//------------------------------------------------------------------------
			//指定CriteriaRetrieve的查詢對象
			CriteriaRetrieve objCriteriaRetrieve = new CriteriaRetrieve(typeof(ARVHDTMEntity));
			// Top caps how many rows the query returns. Only the first of them is used below.
			objCriteriaRetrieve.Top = objEventArgs.Top;

			//------------------------------------------------------------------------
			//設定查詢條件，索引WHERE條件設定者可參考：ZZAccessLog.cs或檢核有解析UPDATE WHERE的方法
			objCondition = objCriteriaRetrieve.NewCondition();

            //------------------------------------------------------------------------
            //讀取瀏覽順序。
            bool bZZOrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");

			// Each event code sets a filter and sort on AR_NO, so the wanted row comes back first.
			// The ZZOrderByAsc setting, YES by default, flips the direction for every case.
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
				// LAST sorts the other way, so the first row returned is the last one in browse
				// order.
				case "LAST":
                    objCriteriaRetrieve.OrderBy("AR_NO", !(bZZOrderByAsc));
					break;
				case "NEXT":
                    // NEXT uses P_DATA as the cursor when it is filled and AR_NO otherwise. For
                    // example, ascending from A0005 it asks for AR_NO greater than A0005 sorted
                    // ascending, which returns A0006 first.
                    if (_Entity.P_DATA == "")
                    {
                        //------------------------------------------------------------------------
                        //鍵值型態
                        //------------------------------------------------------------------------
                        //由小排到大
                        if (bZZOrderByAsc)
                        {
                            objCondition.GreaterThan("AR_NO", _Entity.AR_NO);
                        }
                        else
                        //由大排到小
                        {
                            objCondition.LessThan("AR_NO", _Entity.AR_NO);
                        }
                    }
                    else
                    {
                        //-----------------------------------------------------------------------
                        //ROWID型態
                        //-----------------------------------------------------------------------
                        //由小排到大
                        if (bZZOrderByAsc)
                        {
                            objCondition.GreaterThan("AR_NO", _Entity.P_DATA);
                        }
                        else
                        //由大排到小
                        {
                            objCondition.LessThan("AR_NO", _Entity.P_DATA);
                        }
                    }
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
				case "PREV":
                    // PREV looks only at AR_NO, never at P_DATA. Ascending from A0005 it asks for
                    // AR_NO less than A0005 sorted descending, so A0004 comes first.
                    if (bZZOrderByAsc)
                    {
                        objCondition.LessThan("AR_NO", _Entity.AR_NO);
                    }
                    else
                    {
                        objCondition.GreaterThan("AR_NO", _Entity.AR_NO);
                    }
                    objCriteriaRetrieve.OrderBy("AR_NO", !(bZZOrderByAsc));
					break;
				case "CANCEL":
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
					// The trailing ";" means Split always yields one extra empty name. For "A;B"
					// the parts are "A", "B" and "". The loop builds an expression for every part,
					// including that last empty one.
					LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
					string[] LOOKUP_COLUMN_NAME2 = LOOKUP_COLUMN_NAME.Split(';');
					for (int i = 0; i < LOOKUP_COLUMN_NAME2.Length; i++)
					{
                        //------------------------------------------------------------------------
                        //尋找指標的技巧
                        //------------------------------------------------------------------------
						string strCOLUMN_NAME = LOOKUP_COLUMN_NAME2[i];
                        // Each lookup column gets its own sub-condition from
                        // objCondition.NewCondition when the event data holds more than one entry.
                        // Otherwise the expression goes straight onto the root condition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Dot.StreamObject.Condition objCondition2 = objCondition.NewCondition();
                            objCondition2.Expression(strCOLUMN_NAME, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(strCOLUMN_NAME, LOOKUP_DATA);
                        }
                    }
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
				case "ACTIVETAB":
					// A filled AR_NO asks for an exact match. An empty AR_NO adds no key filter,
					// so the first row in browse order is returned.
					if (_Entity.AR_NO != "")
                    {
                        objCondition.Equals("AR_NO", _Entity.AR_NO);
                    }
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
				default:
					if (_Entity.AR_NO != "")
                    {
                        objCondition.Equals("AR_NO", _Entity.AR_NO);
                    }
                    objCriteriaRetrieve.OrderBy("AR_NO", bZZOrderByAsc);
					break;
			}

			//------------------------------------------------------------------------
			//Doc.DB.Function
			//------------------------------------------------------------------------
			_DataPermission.TABLE_NAME = "ARVHDTM";
			// The user's row filter is added after the navigation criteria. NEXT and PREV
			// therefore skip over headers the user may not see.
			_DataPermission.AccessCondition(objCondition);

			//------------------------------------------------------------------------
			//執行搜尋
			List<ARVHDTMEntity> Entitys;
			Entitys = this.Trans.RetrieveEntitys<ARVHDTMEntity>(objCriteriaRetrieve);

			//------------------------------------------------------------------------
			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + Entitys.Count);

			//------------------------------------------------------------------------
			//檢查：無資料，『下筆』資料已在檔尾。
			if (Entitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				// An empty result is mapped by event code: NEXT gives DataEOF, PREV gives DataBOF,
				// and FIRST or LAST gives DataBlank. LOOKUP and ACTIVETAB return unchanged. CANCEL
				// only sets DATA_STATUS_CODE. Any other code falls through with nothing set.
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataEOF", "DataEOF"));
				return _Entity;
			}

			//------------------------------------------------------------------------
			//檢查：無資料，『上筆』資料已在檔首。
			if (Entitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataBOF", "DataBOF"));
				return _Entity;
			}

			//------------------------------------------------------------------------
			//檢查：無資料，查詢為：DataBlank
			if (Entitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataBlank", "DataBlank"));
				return _Entity;
			}

			//------------------------------------------------------------------------
			//檢查：無資料，系統層級的特別指令。
			if (Entitys.Count == 0 && (objEventArgs.UDEF_CODE == "LOOKUP"))
			{
				//系統層級的特別指令
				return _Entity;
			}

			//------------------------------------------------------------------------
			//檢查：無資料，系統層級的特別指令。
			if (Entitys.Count == 0 && (objEventArgs.UDEF_CODE == "ACTIVETAB"))
			{
				//系統層級的特別指令
				return _Entity;
			}

			//------------------------------------------------------------------------
			//檢查：無資料
			if (Entitys.Count == 0)
			{
				// 《已查無資料》，2006/4/21 新增。
				// 事件碼：CANCEL、ONCLICK（如：幣別查詢）。
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
					return _Entity;
				}
			}
			//------------------------------------------------------------------------
			//檢查：有資料
			else
			{
				//------------------------------------------------------------------------
				//Debug
				Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;

				//------------------------------------------------------------------------
				//把多筆結果搬移到Session
				//------------------------------------------------------------------------
				ARVHDTMEntity Entity = Entitys[0];
				// Only the first returned row is copied, even when Top allowed more. BPN_NAME01 is
				// not stored on the header and is filled by the customer lookup below.
				_Entity.AR_NO = Entity.AR_NO;
				_Entity.COMP_CODE = Entity.COMP_CODE;
				_Entity.ODTP_STATUS = Entity.ODTP_STATUS;
				_Entity.ODTP_CODE = Entity.ODTP_CODE;
				_Entity.CCY_CODE = Entity.CCY_CODE;
				_Entity.XCHG_RATE = Entity.XCHG_RATE;
				_Entity.CUS_CODE = Entity.CUS_CODE;
				_Entity.IV_NO = Entity.IV_NO;
				_Entity.IV_DATE = Entity.IV_DATE;
				_Entity.TRANS_DATE = Entity.TRANS_DATE;
				_Entity.LC_NO = Entity.LC_NO;
				_Entity.LC_AMT = Entity.LC_AMT;
				_Entity.DUE_DATE = Entity.DUE_DATE;
				_Entity.CUS_ORD = Entity.CUS_ORD;
				_Entity.DN_NO = Entity.DN_NO;
				_Entity.BANK_IN_DATE = Entity.BANK_IN_DATE;
				_Entity.AR_ODTP_RMKS = Entity.AR_ODTP_RMKS;
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE);
				_Entity.UZADD_USER = Entity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE);
				_Entity.UZCHG_USER = Entity.ZCHG_USER;
				_Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6;

				//------------------------------------------------------------------------
				//若『CCY_CODE』不是空值，則自動填入其他欄位資料
				ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
				// A Verified currency replaces the XCHG_RATE just read from the header with the
				// master's rate. The rate returned can therefore differ from the one saved.
				if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
				{
					objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
					_DataPermission.TABLE_NAME = "CCYRTBM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						CCYRTBMEntity oEntity = (CCYRTBMEntity)objEntityContainer[0];
						if (oEntity.Verified)
						{
							_Entity.CCY_CODE = oEntity.CCY_CODE;
							_Entity.XCHG_RATE = oEntity.XCHG_RATE;
						}
						else
						{
						}
					}
					else
					{
					}
				}

				//------------------------------------------------------------------------
				//若『CUS_CODE』不是空值，則自動填入其他欄位資料
				ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
				if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
				{
					objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
					_DataPermission.TABLE_NAME = "BPNRTBM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						BPNRTBMEntity oEntity = (BPNRTBMEntity)objEntityContainer[0];
						if (oEntity.Verified)
						{
							_Entity.CUS_CODE = oEntity.BPN_CODE;
							_Entity.BPN_NAME01 = oEntity.BPN_NAME01;
						}
						else
						{
						}
					}
					else
					{
					}
				}

			//------------------------------------------------------------------------
			decimal VarDb = 0;
			// Each detail amount goes to debit when it is positive and to credit as an absolute
			// value otherwise. Details of 100, -30 and 0 give a debit of 100, a credit of 30 (the
			// zero adds nothing) and a difference of 70.
			decimal VarCr = 0;
			QueryRows QRTemp = new QueryRows(this.Trans);
			// AR_NO is placed in the statement as a quoted literal after SqlQuote doubles its
			// single quotes.
			QRTemp.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + SqlQuote(_Entity.AR_NO) + "'";
			QRTemp.Open();
			while (!QRTemp.EOF)
			{
				if (QRTemp.getDecimal("AR_DET_AMT") > 0)
				{
					VarDb = VarDb + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
				}
				else
				{
					VarCr = VarCr + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
				}
				QRTemp.MoveNext();
			}
			QRTemp.Close();
			_Entity.AR_DR_AMT = VarDb;
			_Entity.AR_CR_AMT = VarCr;
			_Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;

				//檢查成功 Verified=True
				_Entity.DATA_STATUS_CODE = "Verified";
			}

			//------------------------------------------------------------------------------
			//最後 return _Entity;
			return _Entity;
		}  
		#endregion

		#region AddNew。
		/// <summary>
		/// 新增。
		/// </summary>
		public UID02205AE AddNew(UID02205AE _Entity)
		{
			//權限判定。
			if (!_DocsPermission.AccessRight("UID02205A", this.ZZLOGON_ID, "ADDNEW"))
			{
				// Adding needs the ADDNEW right. Without it, nothing is verified or saved.
				_Entity.Exceptions.Add(new LogisticException("UID02205A", "NotAddnewRight"));
				return _Entity;
			}

			// ATVT_CODE is set before Verify, because the status check inside Verify reads it.
			_Entity.ATVT_CODE = "ADDNEW";

			//檢核。
			_Entity = this.Verify(_Entity);

			//檢查。
			if (_Entity.Exceptions.Count > 0)
			{
				// Any validation entry stops the call here, before a new number is requested or
				// anything is saved.
				return _Entity;
			}

			//檢核後存檔。
			ARVHDTMEntity Entity = new ARVHDTMEntity();

			//------------------------------------------------------------------------
            ZZHDKeyLib ORDNO = new ZZHDKeyLib();
            ORDNO.Trans = this.Trans;
            // ZZHDKeyLib builds the number from the company, the order type and the class code
            // "ARV". The ORD_NO that Process produces replaces any AR_NO the caller sent.
            ORDNO.COMP_CODE = _Entity.COMP_CODE;
            ORDNO.ODTP_CODE = _Entity.ODTP_CODE;
            //-------------------------------------------------------------------------
            //自動編號：應收貨款 ARV。
            ORDNO.ODTP_CLASS_CODE = "ARV";
            ORDNO.Process();
			_Entity.AR_NO = ORDNO.ORD_NO;
            Entity.AR_NO = _Entity.AR_NO;

			//------------------------------------------------------------------------
			//判斷是否重複。
			this.Trans.RetrieveEntity(Entity);
			if (Entity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataExist", _Entity.AR_NO));
				return _Entity;
			}

			//------------------------------------------------------------------------
			Entity.ZADD_DATE = DateTime.Now;
			Entity.ZADD_USER = this.ZZLOGON_ID;

			//------------------------------------------------------------------------
			//Doc.DB.Function
			//------------------------------------------------------------------------
			//將資料列的原始(ADD,CHG,VERIFY,LOCK,PASS,VOID)改由後端產生。
			_DataPermission.TABLE_NAME = "ARVHDTM";
			// TABLE_NAME is set to the header table again because Verify left it on a master
			// table. ACCESS_AUTH then supplies the six security codes and the right value stamped
			// on the new row.
			_DataPermission.DataAccessRight();
			Entity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			Entity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			Entity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			Entity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			Entity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			Entity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			Entity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			//改變資料拷貝給Console-UI。
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE);
			_Entity.UZADD_USER = Entity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE);
			_Entity.UZCHG_USER = Entity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6;

			//------------------------------------------------------------------------
			Entity.AR_NO = _Entity.AR_NO;
			Entity.COMP_CODE = _Entity.COMP_CODE;
			Entity.ODTP_STATUS = _Entity.ODTP_STATUS;
			Entity.ODTP_CODE = _Entity.ODTP_CODE;
			Entity.CCY_CODE = _Entity.CCY_CODE;
			Entity.XCHG_RATE = _Entity.XCHG_RATE;
			Entity.CUS_CODE = _Entity.CUS_CODE;
			Entity.IV_NO = _Entity.IV_NO;
			Entity.IV_DATE = _Entity.IV_DATE;
			Entity.TRANS_DATE = _Entity.TRANS_DATE;
			Entity.LC_NO = _Entity.LC_NO;
			Entity.LC_AMT = _Entity.LC_AMT;
			Entity.DUE_DATE = _Entity.DUE_DATE;
			Entity.CUS_ORD = _Entity.CUS_ORD;
			Entity.DN_NO = _Entity.DN_NO;
			Entity.BANK_IN_DATE = _Entity.BANK_IN_DATE;
			Entity.AR_ODTP_RMKS = _Entity.AR_ODTP_RMKS;
			// Whatever status the caller sent is dropped. Every new header is saved, and returned,
			// with ODTP_STATUS "Draft".
			_Entity.ODTP_STATUS = "Draft";
			Entity.ODTP_STATUS = _Entity.ODTP_STATUS;

			// The lookups and totals after this save change only the returned _Entity, not the
			// stored row.
			this.Trans.SaveChanges(Entity);

			//------------------------------------------------------------------------
			//若『CCY_CODE』不是空值，則自動填入其他欄位資料
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
			if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME = "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					CCYRTBMEntity oEntity = (CCYRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CCY_CODE = oEntity.CCY_CODE;
						_Entity.XCHG_RATE = oEntity.XCHG_RATE;
					}
					else
					{
					}
				}
				else
				{
				}
			}

			//------------------------------------------------------------------------
			//若『CUS_CODE』不是空值，則自動填入其他欄位資料
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
			if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME = "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					BPNRTBMEntity oEntity = (BPNRTBMEntity)objEntityContainer[0];
					if (oEntity.Verified)
					{
						_Entity.CUS_CODE = oEntity.BPN_CODE;
						_Entity.BPN_NAME01 = oEntity.BPN_NAME01;
					}
					else
					{
					}
				}
				else
				{
				}
			}

			//---------------------------------------------------------------------------
			decimal VarDb = 0;
			decimal VarCr = 0;
			QueryRows QRTemp = new QueryRows(this.Trans);
			QRTemp.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + SqlQuote(_Entity.AR_NO) + "'";
			QRTemp.Open();
			while (!QRTemp.EOF)
			{
				if (QRTemp.getDecimal("AR_DET_AMT") > 0)
				{
					VarDb = VarDb + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
				}
				else
				{
					VarCr = VarCr + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
				}
				QRTemp.MoveNext();
			}
			QRTemp.Close();
			_Entity.AR_DR_AMT = VarDb;
			_Entity.AR_CR_AMT = VarCr;
			_Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;

			//檢查成功 Verified=True
			_Entity.DATA_STATUS_CODE = "Verified";

			//------------------------------------------------------------------------
			//最後 return _Entity;
			return _Entity;
		}  
		#endregion

		#region Update。
		/// <summary>
		/// 修改。
		/// </summary>
		public UID02205AE Update(UID02205AE _Entity)
		{
			//權限判定。
			if (!_DocsPermission.AccessRight("UID02205A", this.ZZLOGON_ID, "UPDATE"))
			{
				// Updating needs the UPDATE right.
				_Entity.Exceptions.Add(new LogisticException("UID02205A", "NotUpdateRight"));
				return _Entity;
			}

			// ATVT_CODE must be set before Verify, so the status check judges an update.
			_Entity.ATVT_CODE = "UPDATE";

			//在Doc層中，沒有檢核KeyFields，所以無法保證_Entity.Whatever不是空值。
            if (_Entity.AR_NO == "")
            {
                // An empty AR_NO is recorded but does not return at once. Verify still runs, so
                // its problems are reported together with this one.
                _Entity.Exceptions.Add(new LogisticException("AR_NO", "DataMiss"));
            }

            //檢核。
			_Entity = this.Verify(_Entity);

            //檢查。
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            //檢核後更新。

			//動態WHERE法(DAOTron.Query.Condition解析檔)
			objRetrieveEntity = new CriteriaRetrieve(typeof(ARVHDTMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("AR_NO", _Entity.AR_NO);
			_DataPermission.TABLE_NAME = "ARVHDTM";
			_DataPermission.UpdateCondition(objCondition);
			EntityObject oEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
			if (oEntity != null)
			{
				ARVHDTMEntity Entity = (ARVHDTMEntity)oEntity;

				//查詢成功
				if (Entity.Verified)
				{
					//------------------------------------------------------------------------
					//修改存檔。
					//------------------------------------------------------------------------
					Entity.ZCHG_DATE = DateTime.Now;
					// The add stamp and security codes of the stored row are kept, and only the
					// change stamp is renewed. ODTP_STATUS is copied from the caller, unlike
					// AddNew, which forces Draft.
					Entity.ZCHG_USER = this.ZZLOGON_ID;

					//------------------------------------------------------------------------
					Entity.AR_NO = _Entity.AR_NO;
					Entity.COMP_CODE = _Entity.COMP_CODE;
					Entity.ODTP_STATUS = _Entity.ODTP_STATUS;
					Entity.ODTP_CODE = _Entity.ODTP_CODE;
					Entity.CCY_CODE = _Entity.CCY_CODE;
					Entity.XCHG_RATE = _Entity.XCHG_RATE;
					Entity.CUS_CODE = _Entity.CUS_CODE;
					Entity.IV_NO = _Entity.IV_NO;
					Entity.IV_DATE = _Entity.IV_DATE;
					Entity.TRANS_DATE = _Entity.TRANS_DATE;
					Entity.LC_NO = _Entity.LC_NO;
					Entity.LC_AMT = _Entity.LC_AMT;
					Entity.DUE_DATE = _Entity.DUE_DATE;
					Entity.CUS_ORD = _Entity.CUS_ORD;
					Entity.DN_NO = _Entity.DN_NO;
					Entity.BANK_IN_DATE = _Entity.BANK_IN_DATE;
					Entity.AR_ODTP_RMKS = _Entity.AR_ODTP_RMKS;

					//------------------------------------------------------------------------
					this.Trans.SaveChanges(Entity);

					//------------------------------------------------------------------------
					//若『CCY_CODE』不是空值，則自動填入其他欄位資料
					ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
					// As in AddNew, these lookups after the save only refresh the returned entity.
					// A Verified currency replaces the returned rate with the master's.
					if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
						_DataPermission.TABLE_NAME = "CCYRTBM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							CCYRTBMEntity zEntity = (CCYRTBMEntity)objEntityContainer[0];
							if (zEntity.Verified)
							{
								_Entity.CCY_CODE = zEntity.CCY_CODE;
								_Entity.XCHG_RATE = zEntity.XCHG_RATE;
							}
							else
							{
							}
						}
						else
						{
						}
					}

					//------------------------------------------------------------------------
					//若『CUS_CODE』不是空值，則自動填入其他欄位資料
					ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
					if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
						_DataPermission.TABLE_NAME = "BPNRTBM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							BPNRTBMEntity zEntity = (BPNRTBMEntity)objEntityContainer[0];
							if (zEntity.Verified)
							{
								_Entity.CUS_CODE = zEntity.BPN_CODE;
								_Entity.BPN_NAME01 = zEntity.BPN_NAME01;
							}
							else
							{
							}
						}
						else
						{
						}
					}

					//------------------------------------------------------------------------
					//改變資料拷貝給Doc層與Console-UI。
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE);
					// The audit and security fields returned come from the stored row, so the
					// screen gets the original add stamp along with the new change stamp.
					_Entity.UZADD_USER = Entity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE);
					_Entity.UZCHG_USER = Entity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6;

					//------------------------------------------------------------------------
					decimal VarDb = 0;
					// Same debit and credit split as in Retrieves, worked out again after the
					// update.
					decimal VarCr = 0;
					QueryRows QRTemp = new QueryRows(this.Trans);
					QRTemp.CommandText = "SELECT * FROM ARVDTLM WHERE AR_NO='" + SqlQuote(_Entity.AR_NO) + "'";
					QRTemp.Open();
					while (!QRTemp.EOF)
					{
						if (QRTemp.getDecimal("AR_DET_AMT") > 0)
						{
							VarDb = VarDb + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
						}
						else
						{
							VarCr = VarCr + System.Math.Abs(QRTemp.getDecimal("AR_DET_AMT"));
						}
						QRTemp.MoveNext();
					}
					QRTemp.Close();
					_Entity.AR_DR_AMT = VarDb;
					_Entity.AR_CR_AMT = VarCr;
					_Entity.DIFF_DET_AMT = _Entity.AR_DR_AMT - _Entity.AR_CR_AMT;

					//檢查成功 Verified=True
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				//查詢不成功
				else
				{
					_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataNotFd"));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataNotFd"));
			}

			//------------------------------------------------------------------------
			//最後 return _Entity;
			return _Entity;
		}  
		#endregion

		#region Delete。
		/// <summary>
		/// 刪除。
		/// </summary>
		public UID02205AE Delete(UID02205AE _Entity)
		{
			//權限判定。
			if (!_DocsPermission.AccessRight("UID02205A", this.ZZLOGON_ID, "DELETE"))
			{
				// Deleting needs the DELETE right.
				_Entity.Exceptions.Add(new LogisticException("UID02205A", "NotDeleteRight"));
				return _Entity;
			}

			// Set before the status check below, which judges whether the saved status allows a
			// delete.
			_Entity.ATVT_CODE = "DELETE";

			//在Doc層中，沒有檢核KeyFields，所以無法保證_Entity.Whatever不是空值。
			if (_Entity.AR_NO == "")
			{
				// Unlike Update, a missing key ends the call here, with no further checks.
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataMiss"));
				return _Entity;
			}

			//檢查。
			{
				// This is a separate, unfiltered read of the header for the status check. A
				// refusal throws, and nothing is deleted.
				Dot.StreamObject.CriteriaRetrieve objRetrieveEntity0 = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.ARVHDTMEntity));
				objCondition = objRetrieveEntity0.NewCondition();
				objCondition.Equals("AR_NO",_Entity.AR_NO);
				Dot.StreamObject.EntityObject oEntity0 = this.Trans.RetrieveEntity(objRetrieveEntity0);
				if (oEntity0 != null)
				{
					Ixlelin.Entity.ARVHDTMEntity Entity0 = (Ixlelin.Entity.ARVHDTMEntity)oEntity0;
					Ixlelin.Framework.ZZStatusCheck StatusCheck = new Ixlelin.Framework.ZZStatusCheck();
					StatusCheck.Trans = this.Trans;
					if (!StatusCheck.Validate("ODTP_CODE_HD", Entity0.ODTP_STATUS, _Entity.ATVT_CODE))
					{
						throw new LogisticException("ODTP_STATUS", StatusCheck.Caption, Entity0.ODTP_STATUS);
					}
				}
			}

			//檢核後刪除。
			objRetrieveEntity = new CriteriaRetrieve(typeof(ARVHDTMEntity));
			// The header is read again, this time filtered by DeleteCondition. A row outside the
			// user's delete rights comes back as null and is reported as DataNotFd.
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("AR_NO", _Entity.AR_NO);
			_DataPermission.TABLE_NAME = "ARVHDTM";
			_DataPermission.DeleteCondition(objCondition);
			EntityObject oEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
			if (oEntity != null)
			{
				//刪除成功
				if (oEntity.Verified)
				{
					// Only this header entity is passed to DeleteEntity. This method reads and
					// deletes no ARVDTLM rows.
					this.Trans.DeleteEntity(oEntity);
				}
				//刪除不成功
				else
				{
				    _Entity.Exceptions.Add(new LogisticException("AR_NO", "DataNotFd"));
				    return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("AR_NO", "DataNotFd"));
			}

			//------------------------------------------------------------------------
			//最後，return _Entity;
			return _Entity;
		}  
		#endregion

		#region UserDefine。
		/// <summary>
		/// 客制化區域。
		/// </summary>
        public UID02205AE UserDefine(XEventArgs cMethod, UID02205AE _Entity)
        {
            // The hook leaves the entity as it was and ignores cMethod.
            return _Entity;
        }

        /// <summary>
        /// Used as the source tag in every ZZTrace.Debug call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02205AM";
        private const string IXLELIN_EDITION = "MIN";

        #endregion

        /// <summary>
        /// 字串常值中的單引號跳脫。
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Null becomes an empty string and each single quote is doubled, so O'NEIL becomes
            // O''NEIL inside the quoted literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region -- Private Members (Library) --
        /// <summary>
        /// These three are scratch state shared by every lookup in the class, and each lookup
        /// replaces them. One instance should serve only one call at a time.
        /// </summary>
        private Dot.StreamObject.CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		private Condition objCondition;
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Its TABLE_NAME changes with each lookup. Every permission call is preceded by setting it
		/// to the table about to be read.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		/// <summary>
		/// AccessRight checks the screen code and logon id against the action, which is ACCESS,
		/// ADDNEW, UPDATE or DELETE.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Read only for ZZOrderByAsc, which sets the browse direction in Retrieves.
		/// </summary>
		private Ixlelin.Framework.ZZSetting _Setting = new Ixlelin.Framework.ZZSetting();
		/// <summary>
		/// Formats the stored add and change dates as strings for the screen fields.
		/// </summary>
		private XConvert _Convert = new XConvert();
		#endregion
	}
}
