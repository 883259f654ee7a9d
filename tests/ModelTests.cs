/*
 * Exercises the voucher model UID02205AM directly, one job per test, against a writable context
 * from TestBase. Retrieve drives the browse codes, Complete builds a voucher that passes every
 * check, and Stored reads the table row back. Keys turns the exceptions into Name:Logistic strings
 * so an expected list can be compared in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The model's jobs, run as the page action runs them, inside a transaction that is never
    /// committed.
    /// </summary>
    public class ModelTests : TestBase, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own context, and
        /// Dispose closes it after that test.
        /// </summary>
        private readonly StreamContext _Trans = Writeable();

        public void Dispose() { _Trans.Close(); }

        /// <summary>
        /// An empty code with a number fetches that voucher directly; passing a model lets a test
        /// keep one instance across several calls.
        /// </summary>
        private UID02205AE Retrieve(string code, string arNo = "", UID02205AM model = null)
        {
            return (model ?? Model(_Trans)).Retrieves(new XEventArgs { UDEF_CODE = code }, new UID02205AE { AR_NO = arNo });
        }

        /// <summary>
        /// Fills every field Verify reports as DataMiss. odtpCode picks the numbering series, and
        /// the Posted status given here is not what AddNew stores.
        /// </summary>
        private static UID02205AE Complete(string odtpCode = "AR01")
        {
            return new UID02205AE
            {
                COMP_CODE = "C01", ODTP_CODE = odtpCode, CCY_CODE = "USD", XCHG_RATE = 31.5m, CUS_CODE = "CUS001", IV_NO = "IV-9",
                IV_DATE = new DateTime(2026, 12, 1), TRANS_DATE = new DateTime(2026, 12, 1), DUE_DATE = new DateTime(2027, 1, 1), ODTP_STATUS = "Posted"
            };
        }

        private ARVHDTMEntity Stored(string arNo)
        {
            ARVHDTMEntity entity = new ARVHDTMEntity { AR_NO = arNo };
            _Trans.RetrieveEntity(entity);
            // Null when no row matched, so a test can assert that a voucher is absent.
            return entity.Verified ? entity : null;
        }

        private static string[] Keys(UID02205AE entity)
        {
            return entity.Exceptions.Select(e => e.Name + ":" + e.Logistic).ToArray();
        }

        [Fact]
        public void BrowseKeepsToRightsAndFindsTheNearestEarlier()
        {
            // One model throughout: the customer lookup of a found voucher leaves the rights as they were.
            UID02205AM model = Model(_Trans);
            // FIRST ignores the number, while NEXT and PREV step from the number given.
            Assert.Equal("AR01000001", Retrieve("FIRST", "", model).AR_NO);
            // AR01000005 lies outside the user's data rights, so browsing steps over it.
            Assert.Equal("AR01000006", Retrieve("NEXT", "AR01000004", model).AR_NO);
            Assert.Equal("AR01000004", Retrieve("PREV", "AR01000006", model).AR_NO);

            QueryRows clear = new QueryRows(_Trans);
            // With the table emptied inside the transaction, LAST finds nothing and reports
            // DataBlank on AR_NO.
            clear.CommandText = "DELETE FROM ARVHDTM";
            clear.Open();
            Assert.Equal(new[] { "AR_NO:DataBlank" }, Keys(Retrieve("LAST")));
        }

        [Fact]
        public void FoundVoucherComesWithRateNameAndTotals()
        {
            UID02205AE found = Retrieve("", "AR01000001");
            Assert.Equal("Verified", found.DATA_STATUS_CODE);
            Assert.Equal(31.5m, found.XCHG_RATE);
            Assert.Equal("Formosa Trading Co.", found.BPN_NAME01);
            // The difference is debit minus credit: 1500 − 300 = 1200.
            Assert.Equal(new[] { 1500m, 300m, 1200m }, new[] { found.AR_DR_AMT, found.AR_CR_AMT, found.DIFF_DET_AMT });
            Assert.Equal(new[] { "ADMIN", "HQ", "2026-11-02 09:00:00" }, new[] { found.UZADD_USER, found.USECURITY_CODE1, found.UZADD_DATE });
        }

        [Fact]
        public void DefaultOfAListKeepsTypedFieldsAndFillsRateAndCustomerName()
        {
            // The typed rate 2 is replaced by the USD rate 31.5, and the name is filled from
            // CUS002, while the typed company code is kept.
            UID02205AE typed = Model(_Trans).Default(new List<UID02205AE> { new UID02205AE { COMP_CODE = "C02", CCY_CODE = "USD", XCHG_RATE = 2, CUS_CODE = "CUS002" } })[0];
            Assert.Equal("C02", typed.COMP_CODE);
            Assert.Equal(31.5m, typed.XCHG_RATE);
            Assert.Equal("Harbor Foods Ltd.", typed.BPN_NAME01);
        }

        [Fact]
        public void VerifyReportsMissingAndUnknownCodes()
        {
            UID02205AM model = Model(_Trans);
            List<UID02205AE> checkedOnes = model.Verify(new List<UID02205AE> { new UID02205AE(), Complete() });
            // The missing fields come back in this fixed order, while the complete voucher beside
            // them collects none.
            Assert.Equal(new[] { "COMP_CODE", "ODTP_CODE", "CCY_CODE", "XCHG_RATE", "CUS_CODE", "IV_NO", "IV_DATE", "TRANS_DATE", "DUE_DATE" },
                checkedOnes[0].Exceptions.Where(e => e.Logistic == "DataMiss").Select(e => e.Name));
            Assert.Empty(checkedOnes[1].Exceptions);

            UID02205AE wrong = Complete();
            wrong.COMP_CODE = "C02";
            wrong.CCY_CODE = "XXX";
            wrong.ODTP_CODE = "ZZ";
            wrong.CUS_CODE = "NOBODY";
            // The single-entity overload reports DataNotFd for each unknown code in the order
            // company, type, currency, customer.
            Assert.Equal(new[] { "COMP_CODE:DataNotFd", "ODTP_CODE:DataNotFd", "CCY_CODE:DataNotFd", "CUS_CODE:DataNotFd" }, Keys(model.Verify(wrong)));
        }

        [Fact]
        public void AddNewNumbersAndStampsTheVoucher()
        {
            UID02205AE added = Model(_Trans).AddNew(Complete());
            Assert.Empty(added.Exceptions);
            // The next number in the AR01 series is 21, written as the type code followed by six
            // digits.
            Assert.Equal("AR01000021", added.AR_NO);
            ARVHDTMEntity stored = Stored("AR01000021");
            // AddNew stores Draft whatever status was given, and stamps the adding user, the
            // security code and the right.
            Assert.Equal(new[] { "Draft", "ADMIN", "HQ", "CUS001" }, new[] { stored.ODTP_STATUS, stored.ZADD_USER, stored.ZSECURITY_CODE1, stored.CUS_CODE });
            Assert.Equal(50, stored.ZSECURITY_RIGHT);
            Assert.Equal(DateTime.Today, stored.ZADD_DATE.Date);
            Assert.Equal("Verified", added.DATA_STATUS_CODE);

            // Each type keeps its own counter: AR02 already has voucher 1, so this one gets 2.
            Assert.Equal("AR02000002", Model(_Trans).AddNew(Complete("AR02")).AR_NO);

            // A counter set back gives a number that is taken: refused, the stored voucher kept.
            QueryRows back = new QueryRows(_Trans);
            back.CommandText = "UPDATE ZZHDKEY SET LAST_NO = 0 WHERE ODTP_CODE = 'AR02'";
            back.Open();
            // With LAST_NO at 0, the next number is 1 again. AR02000001 exists, so AddNew answers
            // DataExist instead of overwriting it.
            Assert.Equal(new[] { "AR_NO:DataExist" }, Keys(Model(_Trans).AddNew(Complete("AR02"))));
            Assert.Equal("Second type", Stored("AR02000001").AR_ODTP_RMKS);

            // With no counter row yet, numbering starts one at 1.
            QueryRows clear = new QueryRows(_Trans);
            clear.CommandText = "DELETE FROM ZZHDKEY WHERE ODTP_CODE = 'AR02'; DELETE FROM ARVHDTM WHERE ODTP_CODE = 'AR02'";
            clear.Open();
            // After both deletes, AR02000001 is free again and holds the new voucher's invoice
            // number.
            Assert.Equal("AR02000001", Model(_Trans).AddNew(Complete("AR02")).AR_NO);
            Assert.Equal("IV-9", Stored("AR02000001").IV_NO);
        }

        [Fact]
        public void UpdateKeepsToRequiredFieldsStatusAndRights()
        {
            UID02205AE missing = Retrieve("", "AR01000002");
            missing.IV_NO = "";
            // A required field left empty comes back as an exception on the entity, and the stored
            // row keeps its old invoice number.
            Assert.Equal(new[] { "IV_NO:DataMiss" }, Keys(Model(_Trans).Update(missing)));
            Assert.Equal("IV-1002", Stored("AR01000002").IV_NO);

            // A status that forbids the change is thrown rather than returned. The exception
            // carries the field, the ODTP_CODE_HD key and the status as Refx.
            LogisticException refused = Assert.Throws<LogisticException>(() => Model(_Trans).Update(Retrieve("", "AR01000003")));
            Assert.Equal(new[] { "ODTP_STATUS", "ODTP_CODE_HD", "Posted" }, new[] { refused.Name, refused.Logistic, refused.Refx });

            // AR01000004 can be retrieved, yet Update answers DataNotFd for it.
            Assert.Equal(new[] { "AR_NO:DataNotFd" }, Keys(Model(_Trans).Update(Retrieve("", "AR01000004"))));
        }

        [Fact]
        public void DeleteKeepsToRightsAndNeedsTheNumber()
        {
            UID02205AM model = Model(_Trans);
            // Retrieving a voucher first with the same model does not let Delete reach AR01000004,
            // which stays stored.
            Retrieve("", "AR01000001", model);
            Assert.Equal(new[] { "AR_NO:DataNotFd" }, Keys(model.Delete(new UID02205AE { AR_NO = "AR01000004" })));
            Assert.NotNull(Stored("AR01000004"));
            // Without a number, Delete reports DataMiss on AR_NO.
            Assert.Equal(new[] { "AR_NO:DataMiss" }, Keys(Model(_Trans).Delete(new UID02205AE())));
        }

        [Fact]
        public void SearchGivesGridRowsWithTheirKeys()
        {
            Wxf all = Model(_Trans).Search(new XEventArgs(), new UID02205AE()).Wxf;
            // The page size of 15 and one row more, which tells that a next page exists.
            Assert.Equal(16, all.Rows.Count);
            // Each row's PK_DATA is its key pair, AR_NO=number, encoded with Base64.
            Assert.Equal(ZZGeneral.Base64Encoder("AR_NO=AR01000001"), all.Rows[0].PK_DATA);
            Assert.Equal("USD", all.Rows[0].Values["CCY_CODE"]);

            XEventArgs filter = new XEventArgs();
            // T and V entries with the same digit form a column and value pair. The lower-case
            // cus003 still matches, and the pair naming an unknown column neither fails nor
            // narrows the result.
            filter.Data["T1"] = "ARVHDTM.CUS_CODE";
            filter.Data["V1"] = "cus003";
            filter.Data["T2"] = "ARVHDTM.NO_SUCH_COLUMN";
            filter.Data["V2"] = "x";
            Assert.Equal(new[] { "AR01000003", "AR02000001" }, Model(_Trans).Search(filter, new UID02205AE()).Wxf.Rows.Select(r => r.Values["AR_NO"]));
        }

        [Fact]
        public void UsersWithoutTheRightAreRefusedAndNothingIsWritten()
        {
            UID02205AM viewer = Model(_Trans, "VIEWER");
            // Refusals are keyed on the screen code with the missing right; the checks below show
            // that neither write took place.
            Assert.Equal(new[] { "UID02205A:NotAddnewRight" }, Keys(viewer.AddNew(Complete())));
            Assert.Equal(new[] { "UID02205A:NotDeleteRight" }, Keys(viewer.Delete(new UID02205AE { AR_NO = "AR01000002" })));
            Assert.NotNull(Stored("AR01000002"));
            Assert.Null(Stored("AR01000021"));

            // An empty user code cannot even search.
            Assert.Equal(new[] { "UID02205A:NotAccessRight" }, Keys(Model(_Trans, "").Search(new XEventArgs(), new UID02205AE())));
        }
    }
}
