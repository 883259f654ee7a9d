using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Xunit;

namespace Tests
{
    public class StreamObjectTests : TestBase
    {
        private static List<string> Numbers(StreamContext trans, Action<CriteriaRetrieve, Condition> build)
        {
            CriteriaRetrieve criteria = new CriteriaRetrieve(typeof(ARVHDTMEntity));
            build(criteria, criteria.NewCondition());
            return trans.RetrieveEntitys<ARVHDTMEntity>(criteria).Select(e => e.AR_NO).ToList();
        }

        [Fact]
        public void ConditionsOrderAndTop()
        {
            StreamContext trans = new StreamContext("UID02205A");
            Assert.Equal(new[] { "AR01000003" }, Numbers(trans, (c, w) => w.Equals("AR_NO", "AR01000003")));
            Assert.Equal(new[] { "AR01000019", "AR01000018" }, Numbers(trans, (c, w) => { w.LessThan("AR_NO", "AR01000020"); w.GreaterThan("AR_NO", "AR01000017"); c.OrderBy("AR_NO", false); }));
            Assert.Equal(new[] { "AR01000001", "AR01000002" }, Numbers(trans, (c, w) => { c.Top = 2; c.OrderBy("AR_NO", true); }));
            // Expression: a case-insensitive prefix of the column's text; TABLE.COLUMN is accepted.
            Assert.Equal(new[] { "AR01000001" }, Numbers(trans, (c, w) => w.Expression("ARVHDTM.AR_ODTP_RMKS", "first SHIP")));
            Assert.Empty(Numbers(trans, (c, w) => w.Expression("AR_ODTP_RMKS", "shipment")));
        }

        [Fact]
        public void ChildConditionsAreOneOrGroupAndEmptyOnesAddNothing()
        {
            StreamContext trans = new StreamContext("UID02205A");
            List<string> found = Numbers(trans, (c, w) =>
            {
                w.Equals("COMP_CODE", "C01");
                w.NewCondition().Expression("AR_NO", "AR02");
                w.NewCondition().Expression("IV_NO", "IV-1004");
                w.NewCondition().Expression("", "anything");
                c.OrderBy("AR_NO", true);
            });
            Assert.Equal(new[] { "AR01000004", "AR02000001" }, found);
            Assert.Equal(21, Numbers(trans, (c, w) => w.NewCondition().Expression("", "x")).Count);
        }

        [Fact]
        public void UnknownColumnIsRefused()
        {
            CriteriaRetrieve criteria = new CriteriaRetrieve(typeof(ARVHDTMEntity));
            Assert.Throws<ArgumentException>(() => criteria.NewCondition().Equals("AR_NO; DROP TABLE ARVHDTM", "x"));
            Assert.Throws<ArgumentException>(() => criteria.NewCondition().Expression("BPNRTBM.AR_NO", "x"));
            Assert.Throws<ArgumentException>(() => criteria.OrderBy("BPN_NAME01", true));
        }

        [Fact]
        public void RetrieveByKeySaveAndDelete()
        {
            StreamContext trans = Writeable();
            ARVHDTMEntity found = new ARVHDTMEntity { AR_NO = "AR01000001" };
            trans.RetrieveEntity(found);
            Assert.True(found.Verified);
            Assert.Equal(31.5m, found.XCHG_RATE);
            Assert.Equal(DateTime.MinValue, found.BANK_IN_DATE);

            ARVHDTMEntity missing = new ARVHDTMEntity { AR_NO = "NOPE" };
            trans.RetrieveEntity(missing);
            Assert.False(missing.Verified);

            trans.SaveChanges(missing);
            missing.CUS_CODE = "CUS003";
            trans.SaveChanges(missing);
            ARVHDTMEntity again = new ARVHDTMEntity { AR_NO = "NOPE" };
            trans.RetrieveEntity(again);
            Assert.Equal("CUS003", again.CUS_CODE);

            trans.DeleteEntity(again);
            trans.RetrieveEntity(missing);
            Assert.False(missing.Verified);
            trans.Close();
        }

        [Fact]
        public void CommitKeepsWorkingRollBackAndCloseDiscard()
        {
            StreamContext trans = Writeable();
            trans.SaveChanges(new ZUODTPTMEntity { ODTP_CODE = "KEPT" });
            trans.Commit();
            trans.SaveChanges(new ZUODTPTMEntity { ODTP_CODE = "UNDONE" });
            trans.RollBack();
            trans.SaveChanges(new ZUODTPTMEntity { ODTP_CODE = "OPEN" });
            Assert.NotNull(trans.RetrieveEntity(new CriteriaRetrieve(typeof(ZUODTPTMEntity)) { Top = 1 }));
            trans.Close();
            Assert.Equal("KEPT", Sql("SELECT string_agg(odtp_code, ',') FROM zuodtptm WHERE odtp_code NOT LIKE 'AR%'"));
        }

        [Fact]
        public void QueryRowsReadsBeforeTheLoopAndTakesParameters()
        {
            StreamContext trans = Writeable();
            QueryRows outer = new QueryRows(trans);
            outer.CommandText = "SELECT AR_NO, AR_DET_AMT FROM ARVDTLM WHERE AR_NO = @no ORDER BY AR_SEQ";
            outer.Parameters["no"] = "AR01000001";
            outer.Top = 2;
            outer.Open();
            List<decimal> amounts = new List<decimal>();
            while (!outer.EOF)
            {
                QueryRows inner = new QueryRows(trans);
                inner.CommandText = "SELECT 1";
                inner.Open();
                amounts.Add(outer.getDecimal("ar_det_amt"));
                outer.MoveNext();
            }
            Assert.Equal(new[] { 1000m, 500m }, amounts);
            trans.Close();
        }
    }
}
