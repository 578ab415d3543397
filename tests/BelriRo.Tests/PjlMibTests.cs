/*
 * Checks the PJL reply parsers, the MIB id and OID mapping, and charset decoding as pure calls.
 * Reply text goes into PjlUtil's analysers and a value or table comes out, OID strings are turned
 * into MibUtil ids and back, and device bytes are decoded in a named charset. The tests share no
 * state. Only the coverage test changes the thread culture, and it puts the culture back in a
 * finally block so later tests on the thread see the original one.
 */
using System;
using System.Globalization;
using System.Threading;
using BelriRo.Utils;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.PJL;
using Xunit;

namespace BelriRo.Tests
{
    public class PjlMibTests
    {
        [Fact]
        public void PjlReplies_InfoAndUstatusGiveTheirValue_MalformedGivesNothing()
        {
            // A reply that starts with its @PJL echo line yields the value after '=' on the line
            // that follows. INFO and USTATUS replies are read the same way.
            Assert.Equal("40000", PjlUtil.AnalysisInfo("@PJL INFO STATUS\r\nCODE=40000\r\nDISPLAY=\"Sleep\"\r\nONLINE=TRUE\r\n\f"));
            Assert.Equal("3", PjlUtil.AnalysisInfo("@PJL USTATUS BRDEVSTATUS\r\nDEVICESTATUS=3\r\n\f"));
            // Without the @PJL echo line the reply is treated as malformed, and the result is an
            // empty string, not null.
            Assert.Equal(string.Empty, PjlUtil.AnalysisInfo("CODE=40000\r\n\f"));
            // A DINQUIRE reply whose value line is only '?' also gives an empty string.
            Assert.Equal(string.Empty, PjlUtil.AnalysisDinquire("@PJL DINQUIRE BRJAMTRAY5\r\n?\r\n\f"));
        }

        [Fact]
        public void PjlErrorHistory_KeepsSlotNumbersAndCommasInText()
        {
            // Each quoted-text,page line is one history slot, numbered from 1 in reply order. The
            // comma inside the quotes stays part of the text and does not split the fields.
            var errors = new PjlUtil().AnalysisErrors("@PJL INFO BRERRORHISTORY\r\n\"Jam, Tray 1\",1200\r\n\"\",0\r\n\"No Toner\",1100\r\n\f", null);

            // The empty slot "",0 is left out but still uses number 2, so the third line keeps key
            // "3" and the count is 2.
            Assert.Equal(2, errors.Count);
            Assert.Equal("Jam, Tray 1", errors["1"]["string"]);
            Assert.Equal("1200", errors["1"]["page"]);
            Assert.Equal("No Toner", errors["3"]["string"]);
        }

        [Fact]
        public void PjlRequest_MapsBackToItsId()
        {
            // The returned pair is the command word and then the item name, the same two arguments
            // GetPjlId takes.
            var command = PjlUtil.GetPjlCommand(PjlUtil.PjlId.JamTray1);

            Assert.Equal(PjlUtil.PjlId.JamTray1, PjlUtil.GetPjlId(command[0], command[1]));
            Assert.Equal(PjlUtil.PjlId.Unknown, PjlUtil.GetPjlId("INFO", "NOSUCHITEM"));
        }

        [Fact]
        public void FunctionTypeAndCounterOids_MapToIds25To49And50To74()
        {
            // For n = 1 the type OID maps to id 25 and the counter OID to 50. For n = 25 they map
            // to 49 and 74, so the two blocks of 25 ids sit back to back without overlap.
            for (var n = 1; n <= 25; n++)
            {
                var type = (MibUtil.MibId)Enum.Parse(typeof(MibUtil.MibId), "PrintPagesFuncType" + n);
                var counter = (MibUtil.MibId)Enum.Parse(typeof(MibUtil.MibId), "PrintPagesFuncCounter" + n);

                Assert.Equal(24 + n, (int)MibUtil.Oid2Id(MibUtil.ConvertMibId2Oid(type)));
                Assert.Equal(49 + n, (int)MibUtil.Oid2Id(MibUtil.ConvertMibId2Oid(counter)));
            }
        }

        [Fact]
        public void Coverage_UnderACommaDecimalCulture_KeepsItsDotDecimal()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE formats decimals with a comma, so "5.25" here shows the parser keeps the dot
            // under such a culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Item 10 with 5 and 25 hundredths; the proxy splits the value at its dot.
                Assert.Equal("5.25", LogMibParser.ConvLikeCoverage("0A020519FF")[10]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DeviceString_DecodedInItsCharset_UnknownKeepsTheText()
        {
            // The hex bytes are decoded in the given charset and replace the text passed first.
            // With an unknown charset, that text comes back as it was.
            Assert.Equal("\u00e9", MibUtil.ConvLocalizationCharsetString("?", "C5", CharsetRfc3808.Roman8));
            Assert.Equal("as read", MibUtil.ConvLocalizationCharsetString("as read", "C5", CharsetRfc3808.Unknown));
        }
    }
}
