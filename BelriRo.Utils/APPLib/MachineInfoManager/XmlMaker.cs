/*
 * Builds an ordered template of a device report once per instance, as a list of pairs. In each
 * pair, the first item is a piece of XML markup and the second is either null or a key string that
 * stands for a value. The constructor appends every entry in document order: one root element
 * holding NetInfo, DeviceInfo and DeviceReport sections. It checks the supplied category set only
 * to decide whether two optional groups go in. GetXmlSendData then hands out that same list, which
 * is the class's only output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.APPLib.MachineInfoManager
{
    /// <summary>
    /// Holds no state besides the template list, so an instance's layout is fixed once it is
    /// constructed. A different category set needs a new instance.
    /// </summary>
    public class XmlMaker
    {
        /// <summary>
        /// Pairs are kept in a list, not a dictionary, because both order and repeats matter:
        /// "&lt;bpsdm:Total&gt;" keyed "page_count" appears under PageCount, PageCounterByMediaSize
        /// and PageCounterByFunction. Where Item2 is non-null, Item1 is only an opening tag, and
        /// the list holds no closing tag for it. Where Item2 is null, Item1 is a container's open
        /// or close tag, or a complete element.
        /// </summary>
        private readonly List<Tuple<string, string>> _xmlSendData = new List<Tuple<string, string>>();

        /// <summary>
        /// logCategories must not be null, because Contains is called on it directly. Matching uses
        /// the set's own comparer, and members other than "CCV" and "ITRL" have no effect.
        /// </summary>
        public XmlMaker(HashSet<string> logCategories)
        {
            // XML の作成
            // ヘッダ部生成（ステートメントキーはもともとの順番に）
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:xbpsdManagedInfo>", null));
            // NetInfoの生成
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:NetInfo>", null));
            // NetInfo's children follow the root and NetInfo open tags appended just above; both
            // of those are structural entries with null keys.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:NodeName>", "sys_name"));
            // Product name and version are fetched during construction and built into complete
            // elements with null keys. The list therefore keeps the strings returned at that
            // moment.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ApplicationName>" + AppInfo.GetProductName() + "</bpsdm:ApplicationName>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ApplicationVersion>" + AppInfo.GetProductVersion() + "</bpsdm:ApplicationVersion>", null));
            // Item1 includes the attribute text, so the element name is only the part before the
            // first space, here "bpsdm:IPAddress".
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:IPAddress Version=\"4\">", "ipaddress"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MACAddress>", "macaddress"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Location>", "sys_location"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Contact>", "sys_contact"));
            // This Item2 is written in upper case, but the class stores it exactly like the other
            // keys and treats it no differently.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ConnectionStatus>", "CONNECTION_ERROR"));
            // Each container is closed by its own null-keyed entry in the same flat list, so
            // nesting is expressed only by the order of entries.
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:NetInfo>", null));

            // DeviceInfoの生成
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DeviceInfo>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ModelName>", "sys_modelname"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:SerialNumber>", "serial_number"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PrinterFirmware>", "rom_version"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:DeviceInfo>", null));

            // DeviceReportの生成
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DeviceReport>", null));
            // DeviceReport, opened just above, stays open until the second-to-last entry and wraps
            // all remaining sections, including both optional groups.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DateAndTime>", "date"));
            // DeviceStatus holds ten status entries whose key numbers match the tag numbers one to
            // one, from status_string1 to status_string10.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DeviceStatus>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString1>", "status_string1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString2>", "status_string2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString3>", "status_string3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString4>", "status_string4"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString5>", "status_string5"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString6>", "status_string6"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString7>", "status_string7"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString8>", "status_string8"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString9>", "status_string9"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:StatusString10>", "status_string10"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:DeviceStatus>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DeviceCounter>", null));
            // PageCount sits inside DeviceCounter. Its three keys reappear under
            // PageCounterByFunction, so the same key fills two places in the template.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PageCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "color_page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "mono_page_count"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:PageCount>", null));

            // DrumCount is a keyed leaf, while ColorDrumCount right after it is a container with
            // four keyed color children. Both sit inside DeviceCounter, which closes after them.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DrumCount>", "drum_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDrumCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Black>", "drum_count_bk"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Cyan>", "drum_count_c"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Magenta>", "drum_count_m"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Yellow>", "drum_count_y"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ColorDrumCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:DeviceCounter>", null));

            // 出力条件に [Coverage - カバレッジ Usage] を含む場合の追加項目
            if (logCategories.Contains("CCV")) {
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:AverageCoverage>", null));
                // These reuse the tag names Black, Cyan, Magenta and Yellow from ColorDrumCount
                // but add a percent Unit attribute; only the parent container tells them apart.
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Black Unit=\"percent\">", "coverage_black"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Cyan Unit=\"percent\">", "coverage_cyan"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Magenta Unit=\"percent\">", "coverage_magenta"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Yellow Unit=\"percent\">", "coverage_yellow"));
                _xmlSendData.Add(new Tuple<string, string>("</bpsdm:AverageCoverage>", null));
            }
            
            // RemainingLife is emitted in every layout. Its pages-unit entries are fixed, while
            // the toner entries further down depend on the category set.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:RemainingLife>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Drum Unit=\"pages\">", "remain_drumunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDrumUnit>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Black Unit=\"pages\">", "remain_drumunit_black"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Cyan Unit=\"pages\">", "remain_drumunit_cyan"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Magenta Unit=\"pages\">", "remain_drumunit_magenta"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Yellow Unit=\"pages\">", "remain_drumunit_yellow"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ColorDrumUnit>", null));
            // FuserUnit through PaperFeedingKit5 are direct children of RemainingLife, not of
            // ColorDrumUnit, which closed just above.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:FuserUnit Unit=\"pages\">", "remain_fuserunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:LaserUnit Unit=\"pages\">", "remain_Laserunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:BeltUnit Unit=\"pages\">", "remain_beltunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PickupRoller Unit=\"pages\">", "remain_pickup_roller"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:SeparationPad Unit=\"pages\">", "remain_separation_pad"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ReverseRoller Unit=\"pages\">", "remain_reverse_roller"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKitMP Unit=\"pages\">", "remain_pfkitmp"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit1 Unit=\"pages\">", "remain_pfkit1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit2 Unit=\"pages\">", "remain_pfkit2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit3 Unit=\"pages\">", "remain_pfkit3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit4 Unit=\"pages\">", "remain_pfkit4"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit5 Unit=\"pages\">", "remain_pfkit5"));

            // 出力条件に [Information - 部品情報 Remaining Life] を含む場合の追加項目
            if (logCategories.Contains("ITRL"))
            {
                // With "ITRL" in the set, four toner entries go inside RemainingLife after
                // PaperFeedingKit5 and before its close tag, with no wrapping container. A set
                // holding both "CCV" and "ITRL" gets 6 + 4 = 10 extra entries.
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:BlackTonerInk Unit=\"percent\">", "remain_toner_black"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:CyanTonerInk Unit=\"percent\">", "remain_toner_cyan"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MagentaTonerInk Unit=\"percent\">", "remain_toner_magenta"));
                _xmlSendData.Add(new Tuple<string, string>("<bpsdm:YellowTonerInk Unit=\"percent\">", "remain_toner_Yellow"));
            }
            
            // RemainingLife is closed whether or not the toner entries were added, so the nesting
            // stays balanced in both layouts.
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:RemainingLife>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PageCounterByMediaSize>", null));
            // This is the second of the three uses of the "page_count" key.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:A4Letter>", "print_page_count_a4_letter"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:LegalLongFolio>", "print_page_count_legal_folio"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:B5Executive>", "print_page_count_b5_exe"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Envelope>", "print_page_count_envelopes"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:A5>", "print_page_count_a5_a5l"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Others>", "print_page_count_others"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:PageCounterByMediaSize>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PageCounterByMediaSize2>", null));
            // PageCounterByMediaSize2 splits first by size and then by color: A3Ledger and Others
            // are containers, each holding a Color key and a Monochrome key.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:A3Ledger>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "print_page_count_a3_ledger_color"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "print_page_count_a3_ledger_mono"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:A3Ledger>", null));
            // This Others is a container with a null key, while the Others under
            // PageCounterByMediaSize is a keyed leaf. The same markup can play either role, so
            // only Item2 shows which.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Others>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "print_page_count_other_size_color"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "print_page_count_other_size_mono"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Others>", null));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:PageCounterByMediaSize2>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PageCounterByFunction>", null));
            // There are two consecutive "<bpsdm:Total>" entries. The first, with a null key, opens
            // a container; the second, keyed "page_count", is its first child. The
            // "</bpsdm:Total>" after Duplex closes the container.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "color_page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "mono_page_count"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "total_duplex_print_count"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Total>", null));
            // Fax, Copy, PCPrint and Other all start with Total, Color, Monochrome and Duplex
            // keys. Copy, PCPrint and Other add ColorDuplex and MonochromeDuplex; Fax does not.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Fax>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "total_pages_printed_fax"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "total_pages_printed_color_fax"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "total_pages_printed_mono_fax"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "total_pages_printed_2_sided_fax"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Fax>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Copy>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "total_pages_printed_copy"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "total_pages_printed_color_copy"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "total_pages_printed_mono_copy"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "total_pages_printed_2_sided_copy"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDuplex>", "total_pages_printed_color_2_sided_copy"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MonochromeDuplex>", "total_pages_printed_mono_2_sided_copy"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Copy>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PCPrint>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "total_pages_printed_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "total_pages_printed_color_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "total_pages_printed_mono_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "total_pages_printed_2_sided_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDuplex>", "total_pages_printed_color_2_sided_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MonochromeDuplex>", "total_pages_printed_mono_2_sided_pc_print"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:PCPrint>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Other>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "total_pages_printed_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Color>", "total_pages_printed_color_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Monochrome>", "total_pages_printed_mono_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "total_pages_printed_2_sided_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDuplex>", "total_pages_printed_color_2_sided_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MonochromeDuplex>", "total_pages_printed_mono_2_sided_other_print"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Other>", null));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:PageCounterByFunction>", null));
            // ScannedCount has four keyed leaves. Its ADFSX and ADFDX tags appear again under
            // JamCount with different keys, so the markup alone does not identify an entry.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ScannedCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "total_pages_scanned"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ADFSX>", "total_pages_scanned_adf_1_sided"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ADFDX>", "total_pages_scanned_adf_2_sided"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Flatbed>", "total_pages_scanned_flatbed"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ScannedCount>", null));
            // ReplaceCount entries carry no Unit attribute, unlike the RemainingLife entries for
            // the same parts. The paper feeding kits run 1 to 5 and then MP, whereas RemainingLife
            // puts MP first.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ReplaceCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:BlackTonerInk>", "replace_toner_black"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:CyanTonerInk>", "replace_toner_cyan"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MagentaTonerInk>", "replace_toner_magenta"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:YellowTonerInk>", "replace_toner_yellow"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:DrumUnit>", "replace_drumunit"));
            // This ColorDrumUnit has the same markup as the one in RemainingLife, but it sits
            // inside ReplaceCount, and its children have no Unit attribute.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ColorDrumUnit>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Black>", "replace_drumunit_black"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Cyan>", "replace_drumunit_cyan"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Magenta>", "replace_drumunit_magenta"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Yellow>", "replace_drumunit_yellow"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ColorDrumUnit>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit1>", "replace_pfkit1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit2>", "replace_pfkit2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit3>", "replace_pfkit3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit4>", "replace_pfkit4"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKit5>", "replace_pfkit5"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:PaperFeedingKitMP>", "replace_pfkitmp"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:FuserUnit>", "replace_fuserunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:WasteTonerBoxWasteTank>", "replace_wastetonerbox"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:BeltUnit>", "replace_beltunit"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:LaserUnit>", "replace_laserunit"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ReplaceCount>", null));
            // JamCount is a flat run of 18 keyed leaves, Total first, each a direct child of
            // JamCount.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:JamCount>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Total>", "jam_total"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MPTray>", "jam_mp_tray"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Tray1>", "jam_tray1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Tray2>", "jam_tray2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Tray3>", "jam_tray3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Tray4>", "jam_tray4"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Tray5>", "jam_tray5"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Inside>", "jam_inside"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Rear>", "jam_rear"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Duplex>", "jam_duplex"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ADFSX>", "jam_adf"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ADFDX>", "jam_adrdx"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MailboxOPOutputTray1>", "jam_mailbox"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:RearCover>", "jam_mx_rear_cover"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MX1>", "jam_mx1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MX2>", "jam_mx2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MX3>", "jam_mx3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:MX4>", "jam_mx4"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:JamCount>", null));
            // ErrorHistory repeats one four-entry block ten times: a Last10 open tag with Number
            // from 1 to 10, a Strings entry keyed errorhistoryN, a Pages entry keyed
            // errorhistory_pageN, and a close tag. For example, Number="3" pairs with
            // errorhistory3 and errorhistory_page3.
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:ErrorHistory>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"1\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory1"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page1"));
            // Each Last10 open tag carries its Number, but every close is the bare
            // "</bpsdm:Last10>", so blocks are matched only by order.
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"2\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory2"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page2"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"3\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory3"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page3"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"4\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory4"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page4"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"5\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory5"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page5"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"6\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory6"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page6"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"7\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory7"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page7"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"8\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory8"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page8"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"9\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory9"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page9"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Last10 Number=\"10\">", null));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Strings>", "errorhistory10"));
            _xmlSendData.Add(new Tuple<string, string>("<bpsdm:Pages>", "errorhistory_page10"));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:Last10>", null));
            // ErrorHistory, DeviceReport and the root close in that order, the reverse of how they
            // were opened, so the list ends on the root close tag.
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:ErrorHistory>", null));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:DeviceReport>", null));
            _xmlSendData.Add(new Tuple<string, string>("</bpsdm:xbpsdManagedInfo>", null));
        }

        /// <summary>
        /// Returns the field itself, not a copy, so changes a caller makes to the list are visible
        /// to every later caller of this instance. Calling it again never rebuilds the template.
        /// </summary>
        public List<Tuple<string, string>> GetXmlSendData() => _xmlSendData;
    }
}
