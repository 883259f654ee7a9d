/*
 * These tests check that retrieval criteria filter, sort and limit rows and refuse names outside
 * the entity's table, and that a writeable context's uncommitted work is lost on RollBack and
 * Close. Each query goes through Numbers, which builds one criteria object for ARVHDTMEntity, lets
 * the test fill in its condition, ordering and Top, and returns the AR_NO values in result order.
 * The base class reloads the seeded database before each test.
 */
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
        /// <summary>
        /// The callback receives the criteria and a fresh condition and sets both before retrieval,
        /// so ordering and Top set on c apply to the same query.
        /// </summary>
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
            // Both bounds are strict and apply together, so only 18 and 19 remain, and OrderBy
            // with false puts them as 19 then 18.
            Assert.Equal(new[] { "AR01000019", "AR01000018" }, Numbers(trans, (c, w) => { w.LessThan("AR_NO", "AR01000020"); w.GreaterThan("AR_NO", "AR01000017"); c.OrderBy("AR_NO", false); }));
            // With no condition, Top = 2 over ascending AR_NO keeps only the two lowest numbers.
            Assert.Equal(new[] { "AR01000001", "AR01000002" }, Numbers(trans, (c, w) => { c.Top = 2; c.OrderBy("AR_NO", true); }));
            // Expression: a case-insensitive prefix of the column's text; TABLE.COLUMN is accepted.
            Assert.Equal(new[] { "AR01000001" }, Numbers(trans, (c, w) => w.Expression("ARVHDTM.AR_ODTP_RMKS", "first SHIP")));
            // "shipment" is not a prefix of any seeded remark, so nothing matches.
            Assert.Empty(Numbers(trans, (c, w) => w.Expression("AR_ODTP_RMKS", "shipment")));
        }

        [Fact]
        public void UnknownColumnIsRefused()
        {
            CriteriaRetrieve criteria = new CriteriaRetrieve(typeof(ARVHDTMEntity));
            // A column name with extra SQL text after it is refused with ArgumentException, just
            // as an unknown name is.
            Assert.Throws<ArgumentException>(() => criteria.NewCondition().Equals("AR_NO; DROP TABLE ARVHDTM", "x"));
            // A TABLE.COLUMN qualifier naming any table other than the entity's own is refused.
            Assert.Throws<ArgumentException>(() => criteria.NewCondition().Expression("BPNRTBM.AR_NO", "x"));
            Assert.Throws<ArgumentException>(() => criteria.OrderBy("BPN_NAME01", true));
        }

        [Fact]
        public void RollBackAndCloseDiscardWhatWasWritten()
        {
            StreamContext trans = Writeable();
            try
            {
                trans.SaveChanges(new ZUODTPTMEntity { ODTP_CODE = "UNDONE" });
                trans.RollBack();
                trans.SaveChanges(new ZUODTPTMEntity { ODTP_CODE = "OPEN" });
                // Reads of a writeable context see its own open work.
                ZUODTPTMEntity open = new ZUODTPTMEntity { ODTP_CODE = "OPEN" };
                trans.RetrieveEntity(open);
                Assert.True(open.Verified);
            }
            finally
            {
                trans.Close();
            }
            // Only the seeded codes remain, so neither the rolled-back row nor the row left open
            // at Close was kept.
            Assert.Equal("AR01,AR02", Sql("SELECT string_agg(odtp_code, ',' ORDER BY odtp_code) FROM zuodtptm"));
        }
    }
}
