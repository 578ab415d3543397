/*
 * Runs the installer from its command line: it sets up logging, then takes one of four routes
 * chosen by the arguments. --checkini parses a given INI file and writes a key=value result file
 * under the temp folder. --ReleaseSemaphore only releases and exits. --pre copies a supplied INI
 * into the target's user folder, applying language and silent overrides, and --notpre reconciles
 * the shipped default INI with any existing user INI; both then go on to install. Proxy mode
 * selects ConfigurationControlProxy over ConfigurationControl on every route, and the static
 * _isCheckIni flag set in Main decides whether CheckIni writes its result file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Installer.Strings;

namespace BelriRo.Installer
{
    /// <summary>
    /// Holds the whole installer flow as static methods; Main must run first because it sets
    /// _isCheckIni and the UI culture that CheckIni and Install rely on.
    /// </summary>
    static class Installer
    {

        // 外からはC#設定読み上げ済みであるかどうかを知ることができない。
        // [-c]引数は初回呼び出し以外で利用されることがないので、
        // C#側の変数をうけるのではなくinstaller側に静的に変数を用意する。
        static bool _isCheckIni = false;
        /// <summary>
        /// 指定された引数の意味を理解し、所定の動作を行う。(本作戦行動)
        /// </summary>
        /// <params name="param">インストール先のToolのパス</params>
        [STAThread]
        static void Main(string[] args)
        {
            // 事前処理

            ConfigurationControl cc = null;
            // Both configuration objects are created on each route that parses settings, but only
            // the one matching argParser.ProxyMode is read or written; the other keeps its fresh
            // defaults.
            ConfigurationControlProxy ccp = null;

            // The parsed arguments drive every later choice: the route flag, ProxyMode, SetLang,
            // SilentInstall and FirstInstallPath.
            ArgParser argParser = new ArgParser(args);
            // Must run before any form is created, including the log-folder message boxes just
            // below.
            Application.EnableVisualStyles();
            
            // ログフォルダのアクセスチェック。(WinXP, Win7)
            ApplicationLogger.IsFolderAccessResult FolderAccessResult = ApplicationLogger.Init("Installer", Environment.GetFolderPath(Environment.SpecialFolder.Personal), null);
            // Error means no log folder is usable, so the installer shows the message and stops.
            // FolderAccessWarning means logging fell back to another folder, so only a warning is
            // shown and the install continues.
            if (FolderAccessResult == ApplicationLogger.IsFolderAccessResult.Error)
            {
                // The error box names the first log folder path so the user knows which storage to
                // check.
                using (Form_Message_Error form = new Form_Message_Error(
                    StringTable_Installer.Installer_LogFileNotAccess + "\r\n" +
                    StringTable_Installer.TipInfo_MakeSureStorage + "\r\n" +
                    ApplicationLogger.MakeLogPath(ApplicationLogger.LogFolderPath1St),
                    "Fabrikam BelriRo Tool Installer"))
                {
                    form.ShowDialog();
                    // Leaving the using block through return still disposes the form; no
                    // configuration has been touched yet.
                    return;
                }
            }
            // A warning does not return, so execution falls through to argument handling once the
            // box is closed.
            if (FolderAccessResult == ApplicationLogger.IsFolderAccessResult.FolderAccessWarning)
            {
                using (Form_Message_Warning form = new Form_Message_Warning(
                    StringTable_Installer.Installer_LogFileNotAccess + "\r\n" +
                    StringTable_Installer.TipInfo_MakeSureStorage + "\r\n" +
                    ApplicationLogger.MakeLogPath(ApplicationLogger.LogFolderPath1St),
                    "Fabrikam BelriRo Tool Installer"))
                {
                    form.ShowDialog();
                }
            }

            // iniArg is the path given to --checkini or --pre; installpath stays null unless
            // --notpre or a first-install path argument sets it.
            string iniArg = null;
            string installpath = null;
            // Cleared by --checkini and --ReleaseSemaphore so the Install call at the end of Main
            // is skipped.
            bool isNormalInstall = true;                        //通常のインストール動作を行う
            // Set only by the --pre route; it tells Install to take Test, NoGui and Folder from
            // the INI and to copy the list files beside it.
            bool preConfiguredInstall = false;                  //iniファイルで指定されたバックアップファイルを復旧する

            //インストーラが呼ばれた際の引数を取得する。
            if (argParser.IsEnable("--checkini"))       //iniファイルの取得オプションが設定されていれば。
            {
                //チェック用iniファイルを用いる場合は、処理を別関数にて行うため、以降別処理を行う。
                _isCheckIni = true;
                iniArg = argParser.GetValue("--checkini");
                cc = new ConfigurationControl();
                ccp = new ConfigurationControlProxy();

                // Only the instance for the active mode parses the file; Item1 is the parse status
                // and Item2 is passed on unchanged to the message builder.
                var checkResult = argParser.ProxyMode ? ccp.GetFileWithErrorCode(iniArg) : cc.GetFileWithErrorCode(iniArg);


                if (checkResult.Item1 != ConfigurationControlBase.ParseIniFileError.Normal)
                {
                    // The result file goes in a fixed folder under the temp path. File.Create
                    // does not create that folder, so it must already exist; it empties a result
                    // file left by an earlier run.
                    using (FileStream w = File.Create(Path.GetTempPath() + "folder_temp" + @"\checkresult.txt"))
                    {
                        // On a parse failure the result file holds only this one line, so a reader
                        // sees no folder, show_eula, nogui or lang keys.
                        string StringCheckIniFile = "check_result=no\n";
                        UTF8Encoding UTF8 = new UTF8Encoding(true);
                        byte[] UTF8Data = UTF8.GetBytes(StringCheckIniFile);
                        w.Write(UTF8Data, 0, UTF8Data.Length);
                    }

                    // The message is built from the error code, the second tuple item and the
                    // current mode, shown to the user, then logged; Main returns, so nothing is
                    // installed.
                    String msg = IniErrorMessageUtil.MakeMessage(checkResult.Item1, checkResult.Item2, CommonUtil.GetMode());
                    using (Form_Message_Error form = new Form_Message_Error(msg, "Fabrikam BelriRo Tool Installer"))
                    {
                        form.ShowDialog();
                    }
                    ApplicationLogger.Error(LogCategory.Config, msg);
                    return;
                }

                if (argParser.ProxyMode)
                {
                    // C# overload resolution picks the CheckIni body by the static type, so the
                    // proxy version runs without the test-mode completeness check.
                    CheckIni(ccp);
                }
                else
                {
                    CheckIni(cc);
                }
                
                // A successful check ends here: the result file is the only output and no install
                // follows.
                isNormalInstall = false;
            }
            else if (argParser.IsEnable("--ReleaseSemaphore"))
            {
                // This route does no parsing and no install; Main ends after the release call.
                isNormalInstall = false;

                ReleaseSemaphore.Release();
            }
            else if (argParser.IsEnable("--pre"))
            {
                // Records whether any in-memory setting was overridden, which decides whether the
                // copied INI is rewritten at the end of this route.
                bool isModifiedByPreInstall = false;

                iniArg = argParser.GetValue("--pre");
                cc = new ConfigurationControl();
                ccp = new ConfigurationControlProxy();
                
                var ret = argParser.ProxyMode ? ccp.GetFileWithErrorCode(iniArg) : cc.GetFileWithErrorCode(iniArg);


                // Unlike --checkini, a parse failure here writes no result file; it only shows,
                // logs and returns.
                if (ret.Item1 != ConfigurationControlBase.ParseIniFileError.Normal)
                {
                    String msg = IniErrorMessageUtil.MakeMessage(ret.Item1, ret.Item2, CommonUtil.GetMode());
                    using (Form_Message_Error form = new Form_Message_Error(msg, "Fabrikam BelriRo Tool Installer"))
                    {
                        form.ShowDialog();
                    }
                    ApplicationLogger.Error(LogCategory.Config, msg);
                    return;
                }

                // A language argument overrides the INI's Lang in memory; the change reaches disk
                // only through the SetFile rewrite below.
                if (!String.IsNullOrEmpty(argParser.SetLang))
                {
                    if (argParser.ProxyMode)
                    {
                        ccp.SectionEtc.Lang = CommonUtil.ConvertString2UiLanguage(argParser.SetLang);
                    }
                    else
                    {
                        cc.SectionEtc.Lang = CommonUtil.ConvertString2UiLanguage(argParser.SetLang);
                    }

                    isModifiedByPreInstall = true;
                }

                // Marks a change only when NoGui was false, so an INI that already sets NoGui=true
                // is not rewritten for this reason alone.
                if (argParser.SilentInstall)
                {
                    if (argParser.ProxyMode)
                    {
                        if (ccp.SectionInstallation.NoGui == false)
                        {
                            ccp.SectionInstallation.NoGui = true;
                            isModifiedByPreInstall = true;
                        }
                    }
                    else
                    {
                        if (cc.SectionInstallation.NoGui == false)
                        {
                            cc.SectionInstallation.NoGui = true;
                            isModifiedByPreInstall = true;
                        }
                    }
                }

                //ini読み込みで、インストールパスは最終的に確定する。
                string extract_app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Fabrikam\BelriRoTool";
                // Precedence for the folder: the built-in Program Files (x86) path, then a
                // non-empty INI Folder, then the path argument; for example INI Folder D:\Tools\BR
                // with path argument E:\BR gives E:\BR.
                if (argParser.ProxyMode)
                {
                    if (ccp.SectionInstallation.Folder != String.Empty)
                    {
                        extract_app_folder = ccp.SectionInstallation.Folder;
                    }
                }
                else
                {
                    if (cc.SectionInstallation.Folder != String.Empty)
                    {
                        extract_app_folder = cc.SectionInstallation.Folder;
                    }
                }

                //指定されたインストールパスがあれば、文字列コードを上書きする
                if (argParser.FirstInstallPath != String.Empty)
                {
                    // installpath is set here too so Install gives this path the same top priority
                    // when it recomputes the target.
                    installpath = argParser.FirstInstallPath;
                    extract_app_folder = installpath;
                }
                
                // Paths are joined by plain string concatenation with AppInfo.UserFolderName,
                // without Path.Combine, so separators come only from the strings themselves.
                string userfile_path = extract_app_folder + AppInfo.UserFolderName + @"\BelriRo.ini";
                string delete_path = extract_app_folder + AppInfo.UserFolderName + @"\BelriRoDefault.ini";
                string delete_path_proxy = extract_app_folder + AppInfo.UserFolderName + @"\BelriRoProxyDefault.ini";
                if (argParser.ProxyMode)
                {
                    // In proxy mode the supplied INI becomes BelriRoProxy.ini instead of
                    // BelriRo.ini; both default file names are still deleted.
                    userfile_path = extract_app_folder + AppInfo.UserFolderName + @"\BelriRoProxy.ini";
                }

                try
                {
                    // The copy overwrites any existing user INI; the read-only attribute is
                    // cleared on the copy so the SetFile rewrite below can overwrite it.
                    if (File.Exists(iniArg))
                    {
                        FileInfo fileInfo1 = new FileInfo(iniArg);
                        fileInfo1.CopyTo(userfile_path, true);

                        if (File.Exists(userfile_path))
                        {
                            FileInfo fileInfo2 = new FileInfo(userfile_path);
                            fileInfo2.IsReadOnly = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any copy failure is logged and ends Main before defaults are deleted or the
                    // install runs.
                    ApplicationLogger.Error(LogCategory.Installation, "File Copy Error: " + e);
                    return;
                }
                // Both shipped defaults are removed whatever the mode, because the supplied INI
                // now stands as the user settings; File.Delete raises no error when the file
                // itself is absent.
                File.Delete(delete_path);
                File.Delete(delete_path_proxy);

                // Without overrides the copied file is left exactly as supplied; with them the
                // in-memory settings, including the overrides, are written over it.
                if (isModifiedByPreInstall)
                {
                    //This method outputs the INI file again in UTF8 BOM format.
                    if (argParser.ProxyMode)
                    {
                        ccp.SetFile(userfile_path);
                    }
                    else
                    {
                        cc.SetFile(userfile_path);
                    }
                }
                
                // Reached only after a successful copy and default cleanup.
                preConfiguredInstall = true;                 //iniファイルで指定されたバックアップファイルを復旧する
            }
            else
            {
                // インストールパスを指定するパターンはこれだけ。
                installpath = argParser.GetValue("--notpre");
                
                // The user folder of the given install path, where the shipped default INI files
                // are expected.
                string current_ini = installpath + AppInfo.UserFolderName;
                cc = new ConfigurationControl();
                ccp = new ConfigurationControlProxy();
                
                // Only the default settings file for the active mode is parsed; on any parse error
                // both instances are replaced with fresh ones, so later steps work from built-in
                // defaults rather than a half-read file.
                if ((argParser.ProxyMode ? ccp.GetFileWithErrorCode(current_ini + @"\BelriRoProxyDefault.ini") : cc.GetFileWithErrorCode(current_ini + @"\BelriRoDefault.ini")).Item1 != ConfigurationControlBase.ParseIniFileError.Normal)
                {
                    cc = new ConfigurationControl();
                    ccp = new ConfigurationControlProxy();
                }

                // The language is written into the default file before the rename or delete below.
                // On a first install it carries into the renamed user INI; when a user INI already
                // exists the default is deleted, so the language applies only to this run's UI.
                if (!String.IsNullOrEmpty(argParser.SetLang))
                {
                    if (argParser.ProxyMode)
                    {
                        ccp.SectionEtc.Lang = CommonUtil.ConvertString2UiLanguage(argParser.SetLang);
                        ccp.SetFile(current_ini + @"\BelriRoProxyDefault.ini");
                    }
                    else
                    {
                        cc.SectionEtc.Lang = CommonUtil.ConvertString2UiLanguage(argParser.SetLang);
                        cc.SetFile(current_ini + @"\BelriRoDefault.ini");
                    }
                }

                // Any exception from the delete or rename is logged and Main ends without
                // installing.
                try
                {
                    if (argParser.ProxyMode)
                    {
                        // An existing BelriRoProxy.ini is the user's current settings and wins:
                        // the freshly shipped default is deleted. Only on a first install is the
                        // default renamed into place. File.Move throws if the default file is
                        // absent, which ends the run through the catch below.
                        if (File.Exists(current_ini + @"\BelriRoProxy.ini")) { File.Delete(current_ini + @"\BelriRoProxyDefault.ini"); }
                        else { File.Move(current_ini + @"\BelriRoProxyDefault.ini", current_ini + @"\BelriRoProxy.ini"); }
                    }
                    else
                    {
                        // Same rule as the proxy branch: keep an existing BelriRo.ini, otherwise
                        // promote BelriRoDefault.ini to become it.
                        if (File.Exists(current_ini + @"\BelriRo.ini")) { File.Delete(current_ini + @"\BelriRoDefault.ini"); }
                        else { File.Move(current_ini + @"\BelriRoDefault.ini", current_ini + @"\BelriRo.ini"); }
                    }
                }
                catch (Exception e)
                {
                    ApplicationLogger.Error(LogCategory.Installation, "Inifile delete|rename Error: " + e);
                    return;
                }
            }

            // Only the --pre and --notpre routes leave this true.
            if (isNormalInstall == true)
            {
                // INI処理
                if (argParser.ProxyMode)
                {
                    // Sets the culture on both the string table and the thread before Install
                    // opens any dialog, so all installer text uses the configured language.
                    StringTable_Installer.Culture = CommonUtil.SetUiLanguage(ccp.SectionEtc.Lang);
                    Thread.CurrentThread.CurrentUICulture = CommonUtil.SetUiLanguage(ccp.SectionEtc.Lang);
                    // The proxy Install takes no INI path because it copies no list files.
                    Install(preConfiguredInstall, ccp, installpath);
                }
                else
                {
                    StringTable_Installer.Culture = CommonUtil.SetUiLanguage(cc.SectionEtc.Lang);
                    Thread.CurrentThread.CurrentUICulture = CommonUtil.SetUiLanguage(cc.SectionEtc.Lang);
                    // iniArg is null on the --notpre route; Install reads it only when
                    // preConfiguredInstall is true.
                    Install(preConfiguredInstall, cc, iniArg, installpath);
                }
            }
        }
        
        /// <summary>
        /// 指定されたフォームをトップに表示する。
        /// </summary>
        /// <params name="frm">前面に表示したいフォーム</params>
        public static void SetFormTopMost(Form frm)
        {
            // A null form is ignored.
            if (frm != null)
            {
                // メッセージを最上面へ移動
                frm.TopMost = true;
                // Setting TopMost and selecting brings the form to the front and focuses it;
                // resetting TopMost afterwards keeps it from staying above other windows.
                frm.Select();
                frm.TopMost = false;
            }
        }

        // checkini処理中の処理の移行に伴いメソッド化を行っている。
        // ログ出力の処理はここには置かないようにする。

        /// <summary>
        /// checkiniで行われるチェック処理を「通常のインストール画面」を用いて行い、作成する結果ファイルの内容に反映させる。
        /// </summary>
        private static void CheckIni(ConfigurationControl cc)
        {
            //インストール先ファイル位置
            string targetfolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Fabrikam\BelriRoTool";
            // Values for the result file are read before validation, with Lang turned into its
            // string form.
            bool show_Eula = cc.SectionInstallation.ShowEula;
            bool no_Gui = cc.SectionInstallation.NoGui;
            string lang = CommonUtil.ConvertUiLanguage2String(cc.SectionEtc.Lang);

            
            if (cc.SectionInstallation.Folder != String.Empty)
            {
                //指定があれば、インストール先ファイル位置変更する。
                targetfolder = cc.SectionInstallation.Folder;
            }

            // Same result file path Main writes to on a parse failure.
            string tempPath = Path.GetTempPath() + "folder_temp" + @"\checkresult.txt";

            // The completeness check runs only for a test install, and only in this non-proxy
            // overload.
            if (cc.SectionInstallation.Test)
            {
                // Fails when device log is enabled without a test recipient or sender, or device
                // status is enabled without a test recipient, profiles or sender. Because && binds
                // tighter than ||, an empty SMTP server name fails on its own in test mode.
                if ((cc.SectionDeviceLog.Enable && 
                    (String.IsNullOrEmpty(cc.SectionEtc.TestDeviceLogTo) || String.IsNullOrEmpty(cc.SectionDeviceLog.EmailFrom)))
                    ||
                    (cc.SectionDeviceStatus.Enable
                    && (String.IsNullOrEmpty(cc.SectionEtc.TestDeviceStatusTo) || cc.SectionDeviceStatusEmailProfile.Count == 0 || String.IsNullOrEmpty(cc.SectionDeviceStatus.EmailFrom))
                    || String.IsNullOrEmpty(cc.SectionSmtpSettings.ServerName)
                    ))
                {
                    // INVALID iniファイルが渡された/これはエラー
                    if (_isCheckIni)
                    {
                        using (FileStream w = File.Create(tempPath))
                        {
                            string StringCheckIniFile = "check_result=no\n";
                            
                            byte[] UTF8Data = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true).GetBytes(StringCheckIniFile);
                            w.Write(UTF8Data, 0, UTF8Data.Length);
                        }
                    }

                        // The ?? guards against a missing string-table entry so the error form
                        // gets an empty string instead of null.
                        using (Form_Message_Error form = new Form_Message_Error(StringTable_Installer.Error_IncompleteINIFile ?? "", "Fabrikam BelriRo Tool Installer"))
                    {
                        form.ShowDialog();
                    }
                    // Returning here skips the success write below, so the result file holds only
                    // check_result=no.
                    return;
                }
            }

            //チェック用iniファイルを用いる場合は、_isCheckIni = trueにて処理を行う。
            if (_isCheckIni)
            {
                // Writes four key=value lines; bool.ToString gives True or False, so an empty
                // Folder, ShowEula true and NoGui false give folder=<Program Files
                // (x86)>\Fabrikam\BelriRoTool, show_eula=True, nogui=False, then lang.
                using (FileStream w = File.Create(tempPath))
                {
                    string StringCheckIniFile = "folder=" + targetfolder + "\n" + "show_eula=" + show_Eula.ToString() + "\n"
                    + "nogui=" + no_Gui.ToString() + "\n"
                        + "lang=" + lang + "\n";
                    
                    byte[] UTF8Data = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true).GetBytes(StringCheckIniFile);
                    w.Write(UTF8Data, 0, UTF8Data.Length);
                }
            }
        }


        /// <summary>
        /// checkiniで行われるチェック処理を「通常のインストール画面」を用いて行い、作成する結果ファイルの内容に反映させる。(Proxy版)
        /// </summary>
        private static void CheckIni(ConfigurationControlProxy ccp)
        {
            //インストール先ファイル位置
            string targetfolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Fabrikam\BelriRoTool";
            // Same result values as the non-proxy overload, but with no test-mode validation
            // before writing.
            bool show_Eula = ccp.SectionInstallation.ShowEula;
            bool no_Gui = ccp.SectionInstallation.NoGui;
            string lang = CommonUtil.ConvertUiLanguage2String(ccp.SectionEtc.Lang);

            if (ccp.SectionInstallation.Folder != String.Empty)
            {
                //指定があれば、インストール先ファイル位置変更する。
                targetfolder = ccp.SectionInstallation.Folder;
            }

            string tempPath = Path.GetTempPath() + "folder_temp" + @"\checkresult.txt";

            //チェック用iniファイルを用いる場合は、_isCheckIni = trueにて処理を行う。
            if (_isCheckIni)
            {
                // File.Create empties any earlier result file, so only this run's values remain.
                using (FileStream w = File.Create(tempPath))
                {
                    string StringCheckIniFile = "folder=" + targetfolder + "\n" + "show_eula=" + show_Eula.ToString() + "\n"
                        + "nogui=" + no_Gui.ToString() + "\n"
                        + "lang=" + lang + "\n";

                    byte[] UTF8Data = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true).GetBytes(StringCheckIniFile);
                    w.Write(UTF8Data, 0, UTF8Data.Length);
                }
            }
        }
                /// <summary>
        /// 通常の通信画面を用いてソフトウェアのインストールを行う。
        /// </summary>
        /// <param name="preConfiguredInstall">プリインストール動作を行う場合はtrueを指定</param>
        /// <param name="iniPath">プリインストール動作を行う場合は指定する。</param>
        private static void Install(bool preConfiguredInstall, ConfigurationControl cc, string iniPath, string installPath)
        {
            // These defaults stay false on the --notpre route, so INI Test and NoGui values are
            // ignored there and the result dialogs are always shown.
            bool isTest            = false;
            bool no_Gui            = false;

            //インストール先ファイル位置
            string targetfolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Fabrikam\BelriRoTool";

            // The folder is recomputed with the same precedence Main used on the --pre route:
            // built-in path, then INI Folder, then the path argument.
            if (preConfiguredInstall)
            {
                isTest            = cc.SectionInstallation.Test;
                no_Gui            = cc.SectionInstallation.NoGui;
                
                if (cc.SectionInstallation.Folder != String.Empty)
                {
                    //指定があれば、インストール先ファイル位置変更する。
                    targetfolder = cc.SectionInstallation.Folder;
                }

                //指定されたインストールパスがあれば、文字列コードを上書きする
                if (!String.IsNullOrEmpty(installPath))
                {
                    targetfolder = installPath; //コマンドに入れた場合優先。
                }

                // The four list files are copied from the folder holding the INI given to --pre
                // into the target's user folder, overwriting existing copies.
                string iniFolder = Path.GetDirectoryName(iniPath);
                string userfolder = targetfolder + AppInfo.UserFolderName;

                FileUtil.FileCopy(iniFolder + @"\serials.txt", userfolder + @"\serials.txt", true);
                FileUtil.FileCopy(iniFolder + @"\ipaddress.txt", userfolder + @"\ipaddress.txt", true);
                FileUtil.FileCopy(iniFolder + @"\macaddress.txt", userfolder + @"\macaddress.txt", true);
                FileUtil.FileCopy(iniFolder + @"\modelnames.txt", userfolder + @"\modelnames.txt", true);
            }
            else
            {
                //指定されたインストールパスがあれば、文字列コードを上書きする
                targetfolder = installPath;
            }

            // Basic environment details and the active INI settings are logged before the install
            // starts.
            ApplicationLogger.LogBasicInfo();
            ApplicationLogger.LogIni(cc);

            // インストール実行
            InstallPathUtil pathUtil = new InstallPathUtil(targetfolder);

            // The progress dialog performs the install; its Result is read only after ShowDialog
            // returns.
            using (DialogInstallationProgress diag_install = new DialogInstallationProgress(pathUtil, isTest, cc, no_Gui))
            {
                diag_install.ShowDialog();

                // With NoGui set no result dialog appears, and the outcome is never shown to the
                // user.
                if (!no_Gui)
                {
                    switch (diag_install.Result)
                    {
                        // These five results all count as success and go to the success dialog;
                        // any other result, listed or not, goes to the error dialog.
                        case InstallerResult.Success:
                        case InstallerResult.InSuccess_Readme:
                        case InstallerResult.InSuccess_DotNet:
                        case InstallerResult.InSuccess_AllInstaller:
                        case InstallerResult.InSuccess_Service:
                            using (DialogResultSuccess diag_success = new DialogResultSuccess(pathUtil, diag_install.Result, isTest))
                            {
                                diag_success.ShowDialog();
                            }
                            break;
                        default:
                            using (DialogResultError diag_error = new DialogResultError(diag_install.Result))
                            {
                                diag_error.ShowDialog();
                            }
                            break;
                    }
                }
            }


            // インストール処理（停止指示）
            SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeOtherSettings);

            // Logged after the service message whatever the install result was.
            ApplicationLogger.Inform(LogCategory.Installation, "finished.");
        }

        /// <summary>
        /// 通常の通信画面を用いてソフトウェアのインストールを行う。(Proxy版)
        /// </summary>
        /// <param name="preConfiguredInstall">プリインストール動作を行う場合はtrueを指定</param>
        /// <param name="installPath">インストール先のパス</param>
        private static void Install(bool preConfiguredInstall, ConfigurationControlProxy ccp, string installPath)
        {
            // Mirrors the non-proxy Install, but copies no list files and logs through
            // LogProxyIni.
            bool isTest = false;
            bool no_Gui = false;

            //インストール先ファイル位置
            string targetfolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Fabrikam\BelriRoTool";

            // Same folder precedence as the non-proxy overload; with preConfiguredInstall false
            // only installPath is used.
            if (preConfiguredInstall)
            {
                isTest = ccp.SectionInstallation.Test;
                no_Gui = ccp.SectionInstallation.NoGui;

                if (ccp.SectionInstallation.Folder != String.Empty)
                {
                    //指定があれば、インストール先ファイル位置変更する。
                    targetfolder = ccp.SectionInstallation.Folder;
                }

                //指定されたインストールパスがあれば、文字列コードを上書きする
                if (!String.IsNullOrEmpty(installPath))
                {
                    targetfolder = installPath; //コマンドに入れた場合優先。
                }
            }
            else
            {
                //指定されたインストールパスがあれば、文字列コードを上書きする
                targetfolder = installPath;
            }

            ApplicationLogger.LogBasicInfo();
            ApplicationLogger.LogProxyIni(ccp);

            // インストール実行
            InstallPathUtil pathUtil = new InstallPathUtil(targetfolder);

            // The proxy settings object goes to the same progress dialog type, so the result
            // handling below is identical.
            using (DialogInstallationProgress diag_install = new DialogInstallationProgress(pathUtil, isTest, ccp, no_Gui))
            {
                diag_install.ShowDialog();

                if (!no_Gui)
                {
                    switch (diag_install.Result)
                    {
                        case InstallerResult.Success:
                        case InstallerResult.InSuccess_Readme:
                        case InstallerResult.InSuccess_DotNet:
                        case InstallerResult.InSuccess_AllInstaller:
                        case InstallerResult.InSuccess_Service:
                            using (DialogResultSuccess diag_success = new DialogResultSuccess(pathUtil, diag_install.Result, isTest))
                            {
                                diag_success.ShowDialog();
                            }
                            break;
                        default:
                            using (DialogResultError diag_error = new DialogResultError(diag_install.Result))
                            {
                                diag_error.ShowDialog();
                            }
                            break;
                    }
                }
            }


            // インストール処理（停止指示）
            SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeOtherSettings);

            // Reached on success and failure alike, after the service message.
            ApplicationLogger.Inform(LogCategory.Installation, "finished.");
        }

    }
}
