/*
 * Pairs a target string with a type string for conversion-table entries.
 */
namespace BelriRo.Utils.CommonLib.PML
{
	public class PjlConversionTableItem
	{
		public string Target { get; set; }
		public string Type { get; set; }
	}
}
