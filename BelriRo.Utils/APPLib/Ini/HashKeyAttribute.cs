/*
 * Attribute whose only member is Ext, which defaults to "hash".
 */
using System;

namespace BelriRo.Utils.APPLib.Ini
{
	internal class HashKeyAttribute : Attribute
	{
		#region メンバ
		/// <summary>
		/// ファイルの拡張子情報
		/// </summary>
		public string Ext = "hash";
		#endregion
	}
}
