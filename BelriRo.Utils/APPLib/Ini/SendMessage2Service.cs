/*
 * Sends one of four custom command codes to a Windows service whose name is fixed in the code,
 * using ServiceController, and returns 0 when the call succeeds or -1 when it throws.
 */
using System.Net.NetworkInformation;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// サービスプロセスにコマンド送信する
    /// </summary>
    public class SendMessage2Service
    {
        // カスタム コマンドは 128 から 255 の整数値です。
        public enum ServiceCustomCommands
        {
            ChangeNotificationSettings=128,   //通知機能DLLで設定情報を再読み込みさせるコマンド
            ChangeLogSettings = 129,          //通知機能DLLでログ設定情報を再読み込みさせるコマンド
            ChangeOtherSettings = 130,        //その他の設定機能DLLでその他の設定情報を再読み込みさせるコマンド
            ChangeProxyDeviceSettings = 131,  //プロキシ対象デバイス設定情報を再読み込みさせるコマンド
        }

        /// <summary>
        /// サービスにメッセージ送信
        /// </summary>
        /// <param name="cmd">コマンド</param>
        /// <returns>成否</returns>
        public static int SendMessage(ServiceCustomCommands cmd)
        {
            try
            {
                System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("BelriRoService");
                // The enum value is cast to its integer, so ChangeLogSettings sends 129, for
                // example.
                service.ExecuteCommand((int)cmd);
                return 0;
            }
            catch
            {
                // Every exception, such as the service being absent or stopped, gives the same -1,
                // so callers can tell only success from failure.
                return -1;
            }
        }
    }
}
