using System;

namespace BelriRo.Utils.CommonLib.SNMP;

/// <summary>
/// SNMP値モデル
/// </summary>
[Serializable]
public class MibValue
{
    /// <summary>
    /// OID
    /// </summary>
    public string Oid { get; set; } = string.Empty;
    /// <summary>
    /// 値
    /// </summary>
    public string Value { get; set; } = string.Empty;
    /// <summary>
    /// 16進数値
    /// </summary>   
    public string HexString { get; set; } = string.Empty;
    /// <summary>
    /// エラー結果
    /// </summary>
    public MibConnectResult Error { get; set; } = MibConnectResult.Initialize;
    
    /// <summary>
    /// Initializeコンストラクタ
    /// </summary>
    public MibValue()
    {
    }

    /// <summary>
    /// Initializeコンストラクタ
    /// </summary>
    /// <param name="oid">OID</param>
    /// <param name="value">値</param>
    public MibValue(string oid, string value = "")
    {
        Oid = oid;
        Value = value;
    }
}
