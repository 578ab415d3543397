using System;
using System.Collections.Generic;
using System.Text;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.PJL;
using BelriRo.Utils.CommonLib.USB;

namespace BelriRo.Utils.CommonLib.PML;

/// <summary>
/// The PML util.
/// </summary>
public class PmlUtil
{
    /// <summary>
    /// This value is passed as a uint timeout to the native PML readback.
    /// </summary>
    private const int TimeoutPml = 5;
    /// <summary>
    /// Determines whether [is supported PML].
    /// </summary>
    /// <param name="pjlHandler">The PJL handler.</param>
    /// <returns><c>true</c> if [is supported PML] [the specified PJL handler]; otherwise, <c>false</c>.</returns>
    public static bool IsSupportedPml(PjlUsbWrapper pjlHandler)
    {
        // Probes PML support by asking for the single device-description OID over the open USB
        // handle.
        var pmlWrapper = new PmlWrapper();
        var pmlValues = new List<string>
        {
            MibUtil.ConvertMibId2Oid(MibUtil.MibId.HrDeviceDescr) // device desc
        };
        var writeBuffer = pmlWrapper.ConvertOidsForPml(pmlValues);
        var result = Brlm03aCaller.GetReadbackFromPml(pjlHandler.DriverName, pjlHandler.PrinterHandler, writeBuffer,
            pmlValues.Count, out var readback, out var analyzeSize, TimeoutPml);
        if (!result)
        {
            return false;
        }

        // An empty readback counts as supported. Only a non-empty reply that does not start with
        // the ASCII text "8000" counts as unsupported.
        if (readback.Length != 0 && !(Encoding.ASCII.GetString(readback).StartsWith("8000")))
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Pmlのセッティング書き込みや、取得を行うためのWarppper
/// </summary>
class PmlWrapper
{
    private readonly SettingPjlConvertHelper _helper;

    public PmlWrapper()
    {
        _helper = new SettingPjlConvertHelper(new SettingPjlConvertHelper.PjlConvertOptions());
    }

    /// <summary>
    /// OIDのリストを元にグループ化して指定の形式のデータを構成し、返す。
    /// </summary>
    /// <param name="oids"></param>
    /// <returns></returns>
    public byte[] ConvertOidsForPml(List<string> oids)
    {
        return _helper.ConvertForGetPml(oids);
    }

    /// <summary>
    /// ドライバから受け取ったデータを連想配列に変換する
    /// </summary>
    /// <param name="readback"></param>
    /// <returns></returns>
    public Dictionary<string, object> AnalyzeDataForPml(byte[] readback)
    {
        return _helper.AnalyzeAcquiredDataPml(readback);
    }
}
