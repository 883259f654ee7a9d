/*
 * Drives the voucher screen end to end through the page helpers of TestBase. Results are read back
 * out of the returned HTML and, where storage matters, out of the database with Sql. No reads the
 * voucher number field, GridKeys the grid rows' data-pk keys, and Buttons the toolbar codes in
 * page order. Add repeats what the page script does for the Add button, and each test chains posts
 * so every request starts from the form the previous one returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The page jobs, each driven through the HTTP handler as a browser posts the form.
    /// </summary>
    public class PageTests : TestBase
    {
        /// <summary>
        /// Form field names join table and column after Txt_, so this reads ARVHDTM.AR_NO.
        /// </summary>
        private static string No(string html) { return Field(html, "Txt_ARVHDTM_AR_NO"); }

        private static string[] GridKeys(string html)
        {
            // Only tr tags carrying a data-pk attribute are counted, in page order.
            return Regex.Matches(html, "<tr[^>]* data-pk=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string[] Buttons(string html)
        {
            // Matches the markup Window.Render writes for each button, id Btn_ plus the code; only
            // codes made of upper-case letters are caught.
            return Regex.Matches(html, "<button type=\"button\" id=\"Btn_([A-Z]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// The query result is compared as text, e.g. a count of none as "0".
        /// </summary>
        private static string Count(string sql) { return Sql(sql).ToString(); }

        /// <summary>
        /// Posts as the Add button does: every Txt_ field but the quick find's cleared.
        /// </summary>
        private static string Add(string html)
        {
            Dictionary<string, string> values = Form(html);
            // Hidden fields such as ZZVIEW_STATUS_CODE keep their values, just as the page script
            // leaves them untouched.
            foreach (string key in values.Keys.Where(k => k.StartsWith("Txt_") && !k.StartsWith("Txt_Quick_")).ToList()) values[key] = "";
            values["ZZEventArgs"] = "DEFAULT";
            values["ZZEventStatus"] = "ADDNEW";
            return Page(values);
        }

        [Fact]
        public void OpenShowsFirstVoucherToolbarQuickFindAndGrid()
        {
            string html = Open();
            Assert.Equal("AR01000001", No(html));
            // LOOKUP comes last because the quick-find button is written after the toolbar.
            Assert.Equal(new[] { "FIRST", "PREV", "NEXT", "LAST", "ADD", "EDIT", "DELETE", "LOOKUP" }, Buttons(html));
            Assert.Contains("<option value=\"ARVHDTM.CUS_CODE\">Customer</option>", html);
            // One page of 15 rows. The current voucher's row is marked pointer, and a next link
            // appears because a further row exists.
            Assert.Equal(15, GridKeys(html).Length);
            Assert.Contains("class=\"pointer\"", html);
            Assert.Contains("class=\"next\"", html);

            // Setting the grid's page field as the page script would shows the second page with
            // the remaining 6 of 21 vouchers, while the form keeps the first voucher.
            string next = Post(html, "Wxf_PAGE", "1");
            Assert.Equal(6, GridKeys(next).Length);
            Assert.Equal("AR01000001", No(next));
            // Opening with a number starts on that voucher instead of the first.
            Assert.Equal("AR01000007", No(Open(Admin, "AR01000007")));
        }

        [Fact]
        public void BrowseAndTheEndOfTheFile()
        {
            string html = Post(Open(), "ZZEventArgs", "RETRIEVE;NEXT");
            Assert.Equal("AR01000002", No(html));
            // The customer name shown beside the code follows the voucher.
            Assert.Equal("Harbor Foods Ltd.", Field(html, "Txt_VARIABLE_BPN_NAME01"));
            Assert.Equal("AR01000001", No(Post(html, "ZZEventArgs", "RETRIEVE;PREV")));
            html = Post(html, "ZZEventArgs", "RETRIEVE;LAST");
            Assert.Equal("AR02000001", No(html));
            html = Post(html, "ZZEventArgs", "RETRIEVE;NEXT");
            // Stepping past the last voucher gives DataEOF with its caption and keeps the current
            // voucher on the form; stepping back from the first gives DataBOF.
            Assert.Equal(new[] { "DataEOF" }, Messages(html));
            Assert.Contains("This is the last record", html);
            Assert.Equal("AR02000001", No(html));
            Assert.Equal(new[] { "DataBOF" }, Messages(Post(Open(), "ZZEventArgs", "RETRIEVE;PREV")));
        }

        [Fact]
        public void QuickFindFiltersFormAndGridAndActiveTabRestoresIt()
        {
            // A column and a text together filter both the form and the grid, and the lower-case
            // code still matches.
            string byColumn = Post(Open(), "ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Field", "ARVHDTM.CUS_CODE", "Txt_Quick_Text", "cus003");
            Assert.Equal("AR01000003", No(byColumn));
            Assert.Equal(2, GridKeys(byColumn).Length);
            // With only the text posted, harbor is enough to land on AR01000002.
            Assert.Equal("AR01000002", No(Post(Open(), "ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Text", "harbor")));
            // An empty column with a voucher number goes straight to that voucher.
            string byNo = Post(Open(), "ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Field", "", "Txt_Quick_Text", "AR01000014");
            Assert.Equal("AR01000014", No(byNo));

            // ACTIVETAB brings back the earlier quick find, voucher and selected column, even
            // though this post blanks all three fields.
            string back = Post(byColumn, "ZZEventArgs", "RETRIEVE;ACTIVETAB", "Txt_Quick_Field", "", "Txt_Quick_Text", "", "Txt_ARVHDTM_AR_NO", "");
            Assert.Equal("AR01000003", No(back));
            Assert.Equal("cus003", Field(back, "Txt_Quick_Text"));
            Assert.Contains("<option value=\"ARVHDTM.CUS_CODE\" selected>", back);

            back = Post(byNo, "ZZEventArgs", "RETRIEVE;ACTIVETAB", "Txt_Quick_Field", "", "Txt_Quick_Text", "", "Txt_ARVHDTM_AR_NO", "");
            Assert.Equal("AR01000014", No(back));
            // After a search by number, the grid holds only that voucher.
            Assert.Single(GridKeys(back));
        }

        [Fact]
        public void PickUpShowsTheGridRow()
        {
            string html = Open();
            // The sixth grid key, posted as ZZEventOpts with PICKUP, opens the sixth voucher.
            string key = GridKeys(html)[5];
            Assert.Equal("AR01000006", No(Post(html, "ZZEventArgs", "RETRIEVE;PICKUP", "ZZEventOpts", key)));
        }

        [Fact]
        public void AddWithDefaultsRefreshAndSave()
        {
            string html = Add(Open());
            // Add clears the number and fills defaults, with the rate written to five decimals.
            // The currency field stays editable in this status, and SAVENEW joins the toolbar.
            Assert.Equal(new[] { "", "C01", "AR01", "TWD", "1.00000" }, new[] { No(html), Field(html, "Txt_ARVHDTM_COMP_CODE"), Field(html, "Txt_ARVHDTM_ODTP_CODE"), Field(html, "Txt_ARVHDTM_CCY_CODE"), Field(html, "Txt_ARVHDTM_XCHG_RATE") });
            Assert.Contains("SAVENEW", Buttons(html));
            Assert.DoesNotContain("Txt_ARVHDTM_CCY_CODE\" value=\"TWD\" size=\"3\" class=\"compulsory\" readonly", html);

            // A DEFAULT post in ADDNEW fills the dependent fields again: USD brings the 31.5 rate
            // and CUS002 its customer name.
            html = Post(html, "ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "Txt_ARVHDTM_CCY_CODE", "USD", "Txt_ARVHDTM_CUS_CODE", "CUS002");
            Assert.Equal(new[] { "31.50000", "Harbor Foods Ltd." }, new[] { Field(html, "Txt_ARVHDTM_XCHG_RATE"), Field(html, "Txt_VARIABLE_BPN_NAME01") });

            // The refused save keeps every typed value and stays in ADDNEW, so the user can
            // correct the form and post again.
            string missing = Post(html, "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "Txt_ARVHDTM_TRANS_DATE", "2026-12-14", "Txt_ARVHDTM_DUE_DATE", "2027-01-14", "Txt_ARVHDTM_IV_NO", "", "Txt_ARVHDTM_IV_DATE", "2026-12-14");
            Assert.Contains("Invoice No. is required", missing);
            Assert.Equal(new[] { "USD", "2027-01-14" }, new[] { Field(missing, "Txt_ARVHDTM_CCY_CODE"), Field(missing, "Txt_ARVHDTM_DUE_DATE") });
            Assert.Equal("ADDNEW", Field(missing, "ZZVIEW_STATUS_CODE"));

            string saved = Post(missing, "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "Txt_ARVHDTM_IV_NO", "IV-77");
            Assert.Empty(Messages(saved));
            Assert.Equal(new[] { "AR01000021", "Draft" }, new[] { No(saved), Field(saved, "Txt_ARVHDTM_ODTP_STATUS") });
            // The empty remark leaves the concatenation ending in a bar, and the stored rate is
            // the one the DEFAULT post filled.
            Assert.Equal("IV-77|31.50000|ADMIN|", Sql("SELECT iv_no || '|' || xchg_rate || '|' || zadd_user || '|' || ar_odtp_rmks FROM arvhdtm WHERE ar_no = 'AR01000021'"));
        }

        [Fact]
        public void EditSaveDeleteAndRefusedStatus()
        {
            // RETRIEVE; with status UPDATE opens the voucher for editing and brings the SAVE
            // button.
            string html = Post(Open(Admin, "AR01000002"), "ZZEventArgs", "RETRIEVE;", "ZZEventStatus", "UPDATE");
            Assert.Equal("UPDATE", Field(html, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("SAVE", Buttons(html));
            string missing = Post(html, "ZZEventArgs", "UPDATE", "ZZEventStatus", "VIEW", "Txt_ARVHDTM_IV_NO", "", "Txt_ARVHDTM_AR_ODTP_RMKS", "Lost");
            Assert.Contains("Invoice No. is required", missing);
            // Neither the emptied invoice number nor the new remark reached the table, so a
            // refused save writes no field.
            Assert.Equal("IV-1002|Harbor order", Sql("SELECT iv_no || '|' || ar_odtp_rmks FROM arvhdtm WHERE ar_no = 'AR01000002'"));
            html = Post(html, "ZZEventArgs", "UPDATE", "ZZEventStatus", "VIEW", "Txt_ARVHDTM_AR_ODTP_RMKS", "Paid & late");
            Assert.Empty(Messages(html));
            // The ampersand is stored as typed and escaped only in the page.
            Assert.Contains("Paid &amp; late</textarea>", html);
            Assert.Equal("Paid & late|ADMIN", Sql("SELECT ar_odtp_rmks || '|' || zchg_user FROM arvhdtm WHERE ar_no = 'AR01000002'"));

            // After a delete, the form moves on to the next voucher.
            Assert.Equal("AR01000003", No(Post(html, "ZZEventArgs", "DELETE")));
            Assert.Equal("0", Count("SELECT count(*) FROM arvhdtm WHERE ar_no = 'AR01000002'"));

            string refused = Post(Open(Admin, "AR01000003"), "ZZEventArgs", "DELETE");
            Assert.Equal(new[] { "ODTP_CODE_HD" }, Messages(refused));
            // The message ends with Refx, the Posted status, because Window appends Refx when it
            // differs from the key.
            Assert.Contains("The voucher status does not allow this action: Posted", refused);
            Assert.Equal("1", Count("SELECT count(*) FROM arvhdtm WHERE ar_no = 'AR01000003'"));
        }

        [Fact]
        public void CustomFieldDependAndSecurityCaptions()
        {
            // A required custom field of type L renders as a Y checkbox with an asterisk after its
            // caption. A HIDDEN dependency turns LC_NO into a hidden input without a label.
            Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, STATUS_CODE, COLUMN_NULLABLE, CDF_NAME01, ORDINAL) VALUES ('UID02205A', 'REGION', 'L', 'ADDNEW,UPDATE', 'NO', 'Export region', 131000);" +
                "INSERT INTO ZZDEPEND VALUES ('UID02205A', 'LC_NO', 'HIDDEN')");
            string html = Open();
            Assert.Contains("Export region *</label>", html);
            Assert.Contains("<input type=\"checkbox\" value=\"Y\" name=\"Txt_CDF_REGION\"", html);
            Assert.Contains("<input type=\"hidden\" name=\"Txt_ARVHDTM_LC_NO\" id=\"Txt_ARVHDTM_LC_NO\" value=\"LC-77\">", html);
            Assert.DoesNotContain("for=\"Txt_ARVHDTM_LC_NO\"", html);
            // The security code shows read-only for Admin and is left out entirely for Viewer.
            Assert.Contains("Security Code 1</label></th><td><span id=\"Txt_ARVHDTM_USECURITY_CODE1\">HQ</span>", html);
            Assert.DoesNotContain("Security Code 1", Open(Viewer));
        }

        [Fact]
        public void AccessOnlyUserBrowsesButCannotSaveAndUnknownBlockIsRefused()
        {
            string html = Post(Open(Viewer), "ZZEventArgs", "RETRIEVE;NEXT");
            Assert.Equal("AR01000002", No(html));
            // The save is refused with NotUpdateRight, and the count below confirms that nothing
            // was stored.
            html = Post(html, "ZZEventArgs", "UPDATE", "ZZEventStatus", "VIEW", "Txt_ARVHDTM_IV_NO", "HACKED");
            Assert.Equal(new[] { "NotUpdateRight" }, Messages(html));
            Assert.Equal("0", Count("SELECT count(*) FROM arvhdtm WHERE iv_no = 'HACKED'"));

            // An unknown live block yields NotAccessRight, an empty form and no grid rows.
            string unknown = Open("NO-SUCH-BLOCK");
            Assert.Equal(new[] { "NotAccessRight" }, Messages(unknown));
            Assert.Equal("", No(unknown));
            Assert.Empty(GridKeys(unknown));
        }

        [Fact]
        public void CancelShowsTheFirstVoucherAgain()
        {
            string edit = Post(Open(Admin, "AR01000009"), "ZZEventArgs", "RETRIEVE;", "ZZEventStatus", "UPDATE");
            string html = Post(edit, "ZZEventArgs", "RETRIEVE;CANCEL", "ZZEventStatus", "VIEW");
            // Cancel returns to the first voucher in VIEW, not to the one being edited.
            Assert.Equal(new[] { "AR01000001", "VIEW" }, new[] { No(html), Field(html, "ZZVIEW_STATUS_CODE") });
            // With no voucher left, Cancel still leaves Add without a message.
            Sql("DELETE FROM ARVHDTM");
            // With the table empty, Cancel from Add reports nothing, unlike browsing to LAST,
            // which reports DataBlank.
            html = Post(Add(Open()), "ZZEventArgs", "RETRIEVE;CANCEL", "ZZEventStatus", "VIEW");
            Assert.Equal(new[] { "", "VIEW" }, new[] { string.Join(",", Messages(html)), Field(html, "ZZVIEW_STATUS_CODE") });
        }

        [Fact]
        public void OtherActionKeepsTheVoucherInTheStatusAsked()
        {
            // An event outside the browse and save ones leaves the voucher, status and messages
            // alone. In UPDATE, the toolbar shows SAVE and CANCEL, then the quick find's button.
            string html = Post(Open(Admin, "AR01000009"), "ZZEventArgs", "PRINT;COPY", "ZZEventStatus", "UPDATE");
            Assert.Empty(Messages(html));
            Assert.Equal(new[] { "AR01000009", "UPDATE" }, new[] { No(html), Field(html, "ZZVIEW_STATUS_CODE") });
            Assert.Equal(new[] { "SAVE", "CANCEL", "LOOKUP" }, Buttons(html));
        }
    }
}
