/*
 * Binds an INI settings file to section objects held in properties of the runtime type, reads the
 * file into them and writes their values back. The constructor maps every property tagged with
 * SectionNameAttribute, public or not, from section name to PropertyInfo, and all later lookups go
 * through that table. GetFile resets the sections, parses the file line by line into them, checks
 * required keys whenever a section ends, and keeps the raw lines in _orgIniFileLines. SetFile
 * needs a prior GetFile to keep the file's layout: it walks those stored lines, keeps blank and
 * comment lines, rewrites keys from the current objects, and appends the keys and sections the
 * file lacked. Failures return -1 and leave their kind in FileLastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using BelriRo.Utils.APPLib.Ini.ConfigConstans;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// コンフィグ 基底クラス
    /// </summary>
    public class ConfigurationControlBase
    {
        /// <summary>
        /// GetFile and SetFile assign FileLastError only when they fail, so it holds the kind of
        /// the most recent failure rather than the outcome of the latest call. Normal is what
        /// GetFileWithErrorCode reports on success.
        /// </summary>
        public enum ParseIniFileError
        {
            Normal, // 正常
            FileNotFound, // ファイルが存在しない
            FileIoError, // ファイルIO時にエラーが発生した
            SyntaxErrorInvalidSectionDefinition, // 不正なセクション指定
            SyntaxErrorInvalidKeyDefinition, // 不正なキー指定
            SyntaxErrorDuplicatedSection, // セクションが重複
            SyntaxErrorDuplicatedKeyDefinition, // キーが重複
            SameContentOfSection, // セクション内容重複
            MissingIndispensableKeyDefinition, // 必須キー無し
            RangeStartLargerValueThanRangeEnd, // 範囲指定の開始が、終了より大きい値になっている
            SnmpV3WellKnownSimpleDesKeyError // SNMPV3設定のプライバシー契約書ワードで禁則の指定ワードを使用している
        }

        #region プロパティ

        /// <summary>
        /// 最終読込みしたファイル情報をホールド（チェック用）
        /// </summary>
        public string[] IniFileLines => _orgIniFileLines;

        /// <summary>
        /// Starts as one empty line, so SetFile before any GetFile writes a single blank line
        /// followed by every non-secret section. A missing file in GetFile resets it to the same
        /// value.
        /// </summary>
        private string[] _orgIniFileLines = {string.Empty};

        /// <summary>
        /// ファイルエラー時のエラー種別
        /// </summary>
        public ParseIniFileError FileLastError { get; set; }

        /// <summary>
        /// ファイルエラー時の該当エラー項目
        /// </summary>
        public string FileLastErrorItem { get; set; }

        #endregion プロパティ

        #region セクション関連

        /// <summary>
        /// Keyed by the section name exactly as written in the attribute. GetFile looks up trimmed
        /// header names here with a case-sensitive match, so a header must match the name's case
        /// exactly.
        /// </summary>
        private readonly Dictionary<string, PropertyInfo> _sectionPropertyTable = new Dictionary<string, PropertyInfo>();

        #endregion セクション関連

        #region 初期化

        /// <summary>
        /// 基底コンストラクタ
        /// </summary>
        public ConfigurationControlBase()
        {
            // GetType() returns the derived type, so sections declared in subclasses such as
            // ConfigurationControl are found here. Two properties sharing one section name make
            // Dictionary.Add throw, and construction fails.
            MakeSectionInfo();
        }

        /// <summary>
        /// セクション情報作成
        /// </summary>
        private void MakeSectionInfo()
        {
            foreach (var field in GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var sectionNameMember = (SectionNameAttribute) System.Attribute.GetCustomAttribute(field,
                    typeof(SectionNameAttribute));
                if (sectionNameMember != null)
                {
                    _sectionPropertyTable.Add(
                        sectionNameMember.Name,
                        GetType().GetProperty(field.Name,
                            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
                }
            }
        }

        #endregion 初期化

        #region プロパティ値取得用関数

        /// <summary>
        /// セクション名からセクションクラスのインスタンス取得
        /// セクションリストは渡されないように注意が必要
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <returns>サブセクションインスタンス</returns>
        private ConfigurationSectionBase GetSectionInstance(string section)
        {
            ConfigurationSectionBase inIniCfg = null;

            if (_sectionPropertyTable.ContainsKey(section))
            {
                var propInfo = _sectionPropertyTable[section];
                if (propInfo != null)
                {
                    // Returns the object held in the property itself, so key values that GetFile
                    // sets on it land directly in this instance.
                    inIniCfg = (ConfigurationSectionBase) propInfo.GetValue(this, null);
                }
            }

            return inIniCfg;
        }

        /// <summary>
        /// リストになっているセクションから空のインスタンスを登録して返す
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <returns>セクションインスタンス</returns>
        private ConfigurationSectionBase CreateSectionListInstance(string section)
        {
            ConfigurationSectionBase inIniCfg = null;

            if (_sectionPropertyTable.ContainsKey(section))
            {
                var propInfo = _sectionPropertyTable[section];
                if (propInfo != null)
                {
                    // Takes T from the List<T> property type and creates an empty T with its
                    // parameterless constructor. The new entry is not added to the list here;
                    // GetFile adds it. A non-generic property has no type argument to read.
                    inIniCfg = (ConfigurationSectionBase) Activator.CreateInstance(propInfo.PropertyType
                        .GetGenericArguments()[0]);
                }
            }

            return inIniCfg;
        }

        /// <summary>
        /// セクション名からセクションクラスのインスタンスを取得
        /// 複数取得できるセクションで指定のインデックスのインスタンスを返す
        /// セクションリストは渡されないように注意が必要
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <param name="index">取得対象のインデックス</param>
        /// <returns>セクションインスタンス</returns>
        private ConfigurationSectionBase GetSectionListInstance(string section, int index)
        {
            ConfigurationSectionBase inIniCfg = null;

            // A negative or out-of-range index gives null, which ends the callers' index++ loops.
            // Example: a list of two entries yields entries for 0 and 1 and null for 2.
            if (_sectionPropertyTable.ContainsKey(section) &&
                _sectionPropertyTable[section] != null &&
                index >= 0)
            {
                var instance = (IList) (_sectionPropertyTable[section].GetValue(this, null));

                if (instance.Count > index)
                {
                    inIniCfg = (ConfigurationSectionBase) instance[index];
                }
            }

            return inIniCfg;
        }

        /// <summary>
        /// セクション名からセクションクラスがリストで管理されているかを判断
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <returns>リスト管理されているか</returns>
        public bool IsSectionList(string section)
        {
            var result = false;

            if (_sectionPropertyTable.ContainsKey(section))
            {
                var propInfo = _sectionPropertyTable[section];
                if (propInfo != null)
                {
                    var type = propInfo.PropertyType;
                    // Only List<T> counts as a list section; any other collection type would be
                    // treated as a single section.
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 暗号化対象のセクションか
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <returns>暗号化対象のセクションか</returns>
        public bool IsSecretSection(string section)
        {
            if (_sectionPropertyTable.ContainsKey(section))
            {
                var propInfo = _sectionPropertyTable[section];
                if (propInfo != null)
                {
                    // In ConfigurationControl only ConnectionErrorDevice is marked secret. The
                    // flag only keeps AppendSections from adding the section; if the file already
                    // has its header, SetFile still rewrites its keys.
                    var secretMember = (SectionNameAttribute) Attribute.GetCustomAttribute(
                        propInfo,
                        typeof(SectionNameAttribute));

                    if (secretMember != null)
                    {
                        return secretMember.IsSecret;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 値取得用プロパティを初期化
        /// </summary>
        private void RenewSections()
        {
            // Replaces every section property with a new instance from its parameterless
            // constructor. Each GetFile therefore starts from default values, and list sections
            // start empty instead of carrying entries from an earlier load.
            foreach (var field in GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var nameMember = (SectionNameAttribute) Attribute.GetCustomAttribute(
                    field,
                    typeof(SectionNameAttribute));
                if (nameMember != null)
                {
                    var prop = GetType().GetProperty(
                        field.Name,
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

                    var instance = Activator.CreateInstance(prop.PropertyType);
                    // Setting through InvokeMember needs a setter on each section property, public
                    // or not.
                    GetType().InvokeMember(field.Name,
                        BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.Instance |
                        BindingFlags.NonPublic, null, this, new[] {instance});

                    if (prop.PropertyType.IsGenericType && field.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var clear = field.PropertyType.GetMethod("Clear");
                        clear.Invoke(instance, null);
                    }
                    else
                    {
                        // リストの場合、追加したインスタンス配下に再度作ったリストをクリアしないと、違う世代のリストが残ることになり、最初に展開されている分だけ出力される
                        foreach (var innerFields in field.PropertyType.GetProperties(
                                     BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                        {
                            if (innerFields.PropertyType.IsGenericType &&
                                innerFields.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                            {
                                var inner = innerFields.GetValue(instance, null);
                                var clear = innerFields.PropertyType.GetMethod("Clear");
                                clear.Invoke(inner, null);
                            }
                        }
                    }
                }
            }
        }

        #endregion プロパティ値取得用関数

        #region ファイルアクセス関連

        /// <summary>
        /// BelriRo.iniをファイルから読み込む
        /// エラーが発生したら、エラー種別とエラー項目（セクション、キー）を返す。
        /// </summary>
        /// <param name="iniPath">
        /// iniのファイル指定
        /// 指定しなかったら、ユーザフォルダ配下の BelriRo.iniを対象とする
        /// </param>
        /// <returns></returns>
        public Tuple<ParseIniFileError, List<string>> GetFileWithErrorCode(string iniPath = null)
        {
            // Calls the virtual GetFile, so an override such as the one in ConfigurationControl
            // runs its extra checks here too.
            if (GetFile(iniPath) == 0)
            {
                return new Tuple<ParseIniFileError, List<string>>(ParseIniFileError.Normal, new List<string>());
            }

            var errorSection = new List<string>();

            // The tuple holds the same list object that the switch fills below, so items added
            // after this line appear in the returned result.
            var result = new Tuple<ParseIniFileError, List<string>>(FileLastError, errorSection);

            switch (FileLastError)
            {
                case ParseIniFileError.SyntaxErrorInvalidSectionDefinition:
                    // 不正なセクション指定
                    errorSection.Add(FileLastErrorItem);
                    break;
                case ParseIniFileError.SyntaxErrorDuplicatedSection:
                    // セクション重複
                    errorSection.Add(FileLastErrorItem);
                    break;
                case ParseIniFileError.SyntaxErrorInvalidKeyDefinition:
                    // 不正なキー指定
                    errorSection.Add(FileLastErrorItem);
                    break;
                case ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition:
                    // キー重複
                    errorSection.Add(FileLastErrorItem);
                    break;
                case ParseIniFileError.SameContentOfSection:
                    // 指定セクション内容重複
                    errorSection.Add(FileLastErrorItem);
                    break;
                case ParseIniFileError.MissingIndispensableKeyDefinition:
                    // 必須キー無し
                    var items = FileLastErrorItem.Split('|');
                    errorSection.Add(items[0]); // セクション
                    errorSection.Add(items[1]); // キー
                    break;
                // Errors that have no recorded item return an empty list.
                case ParseIniFileError.FileNotFound:
                    // ファイルが存在しない
                    break;
                case ParseIniFileError.FileIoError:
                    // ファイルIO異常
                    break;
                case ParseIniFileError.RangeStartLargerValueThanRangeEnd:
                    // 範囲指定の開始値が終了値より大きい
                    break;
                case ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError:
                    // SNMPV3設定のプライバシー契約書ワードで禁則の指定ワードを使用している
                    break;
            }

            return result;
        }

        /// <summary>
        /// 設定ファイル読み込み
        /// </summary>
        /// <param name="pathAndFileName">ファイル名</param>
        /// <returns>0: 成功  -1以下: ファイルエラー</returns>
        public virtual int GetFile(string pathAndFileName = null)
        {
            var result = 0;
            var iniFile = ConstIniFile.FileName;
            // Proxy mode only changes the default file name; an explicit path is used as given.
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                iniFile = ConstIniFile.FileNameProxy;
            }

            // The default path joins the user folder and the file name with a backslash.
            var targetFile = pathAndFileName ?? AppInfo.UserFolder + @"\" + iniFile;
            var parseError = ParseIniFileError.Normal;
            // A header may carry text after its closing bracket, but the whole match is used as
            // the name. Example: [Etc] x becomes Etc x once the brackets are removed and it is
            // trimmed. That is not a known section, so the line fails as an invalid section.
            var regexSection = new Regex(@"^[ \t]*\[.+\].*");
            var regexEmpty = new Regex(@"^[ \t]*$");
            // Only whole lines that start with ; or # after blanks are comments. Text after a
            // value on a key line is part of the value.
            var regexComment = new Regex(@"^[ \t]*[;#]");
            var currentSectionName = string.Empty;
            var oldSectionName = string.Empty;
            ConfigurationSectionBase currentSectionObj = null;
            // Records the non-list section names seen so far, so a second header for the same
            // single section is rejected. List sections may repeat, and each of their headers
            // starts a new entry.
            var hashSection = new HashSet<string>();

            // INIファイルが無い場合は、値をサブプロパティの初期値のままにする
            if (!File.Exists(targetFile))
            {
                // RenewSections is not called on this path, so the properties keep whatever values
                // they already hold. A SetFile afterwards writes every non-secret section from
                // them.
                parseError = ParseIniFileError.FileNotFound;
                _orgIniFileLines = new string[1];
                _orgIniFileLines[0] = string.Empty;
            }
            else
            {
                // Because of this reset, after a failed parse the properties hold defaults plus
                // whatever the lines before the failing one set.
                RenewSections();
                try
                {
                    //INIファイルの読み込み
                    _orgIniFileLines = File.ReadAllLines(targetFile);

                    foreach (var iniLine in _orgIniFileLines)
                    {
                        var matchEmpty = regexEmpty.Match(iniLine);
                        if (!matchEmpty.Success)
                        {
                            var matchComment = regexComment.Match(iniLine);
                            if (!matchComment.Success)
                            {
                                //セクションのチェック
                                var matchSection = regexSection.Match(iniLine);
                                if (matchSection.Success)
                                {
                                    // セクションの取得
                                    currentSectionName = matchSection.Value.Replace("[", string.Empty)
                                        .Replace("]", string.Empty);
                                    currentSectionName = currentSectionName.Trim(); // セクル名の前後に半角空白が入っていても見逃さない

                                    // セクション名が正しいかのチェック
                                    if (!_sectionPropertyTable.ContainsKey(currentSectionName))
                                    {
                                        // 定義にないセクション
                                        parseError = ParseIniFileError.SyntaxErrorInvalidSectionDefinition;
                                        // Each error inside the loop records the offending raw
                                        // line and breaks out at the first error.
                                        FileLastErrorItem = iniLine;
                                        break;
                                    }

                                    if (!IsSectionList(currentSectionName))
                                    {
                                        //セクション重複チェック
                                        if (!hashSection.Add(currentSectionName))
                                        {
                                            // セクション名重複
                                            parseError = ParseIniFileError.SyntaxErrorDuplicatedSection;
                                            FileLastErrorItem = iniLine;
                                            break;
                                        }
                                    }

                                    // セクション切り替わり前に、規定の項目が存在するかのチェック
                                    if (oldSectionName != string.Empty && currentSectionObj != null)
                                    {
                                        var item = string.Empty;
                                        // The section being left is checked for its required keys
                                        // here, when the next header arrives; oldSectionName is
                                        // empty only before the first header. For a list section
                                        // the object checked is the entry created at its own
                                        // header, so each entry is checked separately.
                                        parseError = currentSectionObj.CheckSectionSetting(ref item);

                                        if (parseError != ParseIniFileError.Normal)
                                        {
                                            // FileLastErrorItem をセクションも含める必要があるため、分岐でチェック
                                            switch (parseError)
                                            {
                                                case ParseIniFileError.MissingIndispensableKeyDefinition:
                                                    // This section|key form is what GetFileWithErrorCode
                                                    // splits into two items.
                                                    FileLastErrorItem = oldSectionName + "|" + item;
                                                    break;
                                                default:
                                                    FileLastErrorItem = item;
                                                    break;
                                            }

                                            // This break leaves the line loop, not just the
                                            // switch.
                                            break;
                                        }
                                    }

                                    oldSectionName = currentSectionName;

                                    //セクション名からサブプロパティクラスの取得
                                    if (!IsSectionList(currentSectionName))
                                    {
                                        currentSectionObj = GetSectionInstance(currentSectionName);
                                    }
                                    else
                                    {
                                        // Each list header creates a new entry and adds it to the
                                        // list through reflection before its keys are read. The
                                        // key lines that follow therefore fill an entry that is
                                        // already stored.
                                        currentSectionObj = CreateSectionListInstance(currentSectionName);

                                        var propInfo = _sectionPropertyTable[currentSectionName];
                                        var instance = propInfo.GetValue(this, null);
                                        var propMethod = propInfo.PropertyType.GetMethod("Add");
                                        propMethod.Invoke(instance, new object[] {currentSectionObj});
                                    }
                                }
                                else
                                {
                                    // キーの取得
                                    var keyValue = iniLine.Split("=".ToCharArray(), 2);

                                    // 項目が無い場合、エラー
                                    if (keyValue.Length == 1)
                                    {
                                        // 項目エラー
                                        parseError = ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                                        // A line without '=' is rejected. Splitting into at most
                                        // two parts keeps any later '=' in the value, so a=b=c
                                        // gives key a and value b=c.
                                        FileLastErrorItem = iniLine;
                                        break;
                                    }

                                    // キーの指定に前後スペースが挟まっても問題がないように、前後半角空白を削除
                                    keyValue[0] = keyValue[0].Trim().ToLowerInvariant();

                                    // セクションの順番がおかしくないかチェック
                                    if (currentSectionName == string.Empty)
                                    {
                                        // A key line before any section header has no section to
                                        // go into and is rejected.
                                        parseError = ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                                        FileLastErrorItem = iniLine;
                                        break;
                                    }

                                    // Keys reach IsKeyValid and SetKeyValue trimmed and
                                    // lower-cased; SectionKeyAttribute also stores its names
                                    // lower-cased.
                                    if (!currentSectionObj.IsKeyValid(keyValue[0]))
                                    {
                                        parseError = ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                                        FileLastErrorItem = iniLine;
                                        break;
                                    }

                                    // The value is passed as written after the first '=',
                                    // including spaces, so k = v passes the value with its leading
                                    // space.
                                    parseError = currentSectionObj.SetKeyValue(keyValue[0], keyValue[1]);
                                    if (parseError != ParseIniFileError.Normal)
                                    {
                                        FileLastErrorItem = iniLine;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // ファイルスキャン時のエラー
                    parseError = ParseIniFileError.FileIoError;
                }

                // The last section has no following header, so its required keys are checked here
                // once the loop ends without error.
                if (parseError == ParseIniFileError.Normal && currentSectionObj != null)
                {
                    var item = string.Empty;
                    parseError = currentSectionObj.CheckSectionSetting(ref item);

                    // FileLastErrorItem をセクションも含める必要があるため、分岐でチェック
                    if (parseError != ParseIniFileError.Normal)
                    {
                        if (parseError == ParseIniFileError.MissingIndispensableKeyDefinition)
                            FileLastErrorItem = oldSectionName + "|" + item;
                        else
                            FileLastErrorItem = item;
                    }
                }
            }

            if (parseError != ParseIniFileError.Normal)
            {
                FileLastError = parseError;
                // A missing file also returns -1, with FileNotFound recorded.
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// インスタンスの設定値を iniファイルに保存する
        /// </summary>
        /// <param name="pathAndFileName">INIのファイル指定（省略時、BelriRo.iniを対象とする）</param>
        /// <returns>0: 成功  -1以下: ファイルエラー</returns>
        public int SetFile(string pathAndFileName = null)
        {
            var result = 0;
            var iniFile = ConstIniFile.FileName;
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                iniFile = ConstIniFile.FileNameProxy;
            }

            var targetFile = pathAndFileName ?? AppInfo.UserFolder + @"\" + iniFile;
            var parseError = ParseIniFileError.Normal;

            // Unlike the pattern in GetFile, this one stops at the last closing bracket, so text
            // after it is dropped from the name: [Etc] x gives Etc.
            var regexSection = new Regex(@"^[ \t]*\[.+\]");
            var regexEmpty = new Regex(@"^[ \t]*$");
            var regexComment = new Regex(@"^[ \t]*[;#]");

            var currentSectionName = string.Empty;
            var oldSectionName = string.Empty;
            ConfigurationSectionBase currentSectionObj = null;
            // Holds the sections already written to the output. A list section's entries are all
            // written when its first header is met.
            var hashFoundSection = new HashSet<string>(); // セクションを切り替え時に設定をリセットする
            // Holds the keys seen in the current section and is cleared at each header. A repeated
            // key line is dropped, and AppendCurrentSection uses the set to add the remaining
            // keys.
            var hashFoundKey = new HashSet<string>(); // セクションを切り替え時に設定をリセットする
            var newIniFile = new List<string>(); // ismファイルの更新内容保持用
            var sectionIndex = 0;

            // Walks the lines stored by the last GetFile, not the file on disk, so changes made to
            // the file since then are overwritten.
            foreach (var iniLine in _orgIniFileLines)
            {
                var matchEmpty = regexEmpty.Match(iniLine);
                if (matchEmpty.Success)
                {
                    // 空行はそのまま変更なしで書き込み
                    newIniFile.Add(iniLine);
                    continue;
                }

                var matchComment = regexComment.Match(iniLine);
                if (matchComment.Success)
                {
                    // コメントは以下の処理に入るとキー情報に表現される恐れがあるため、そのまま書き込み
                    newIniFile.Add(iniLine);
                    continue;
                }

                //セクションのチェック
                var matchSection = regexSection.Match(iniLine);
                if (matchSection.Success)
                {
                    // セクション記載が複数で一部存在しないをチェック
                    currentSectionName = matchSection.Value.Replace("[", string.Empty)
                        .Replace("]", string.Empty);
                    currentSectionName = currentSectionName.Trim(); // セクル名の前後に半角空白が入っていても見逃さない

                    // セクションが切り替わった場合は、切り替わり前に未出力の設定を保存する
                    if (oldSectionName != currentSectionName)
                    {
                        sectionIndex = 0;
                        // Before moving to a new section, the keys of the section being left that
                        // were not yet written are appended at its end. At the first header
                        // oldSectionName is empty, which matches no section and adds nothing.
                        parseError = AppendCurrentSection(oldSectionName, ref hashFoundKey, ref newIniFile);
                        if (parseError != ParseIniFileError.Normal)
                        {
                            break;
                        }
                    }

                    if (hashFoundSection.Add(currentSectionName))
                    {
                        if (!IsSectionList(currentSectionName))
                        {
                            //セクション名からサブプロパティクラスの取得
                            currentSectionObj = GetSectionInstance(currentSectionName);
                        }
                        else
                        {
                            sectionIndex = 0;
                            // Every current entry is written with its own header and all of its
                            // keys, so the file's old entries are replaced by the list's current
                            // contents. The loop ends with currentSectionObj null, so the header
                            // line and the keys under it in the file are not copied.
                            while ((currentSectionObj = GetSectionListInstance(currentSectionName, sectionIndex++)) !=
                                   null)
                            {
                                newIniFile.Add("[" + currentSectionName + "]");
                                var keyList = currentSectionObj.OutputIniKeySection();
                                newIniFile.AddRange(keyList);
                            }
                        }
                    }
                    else if (IsSectionList(currentSectionName))
                    {
                        // A list section was already written whole at its first header, so a later
                        // header and its keys are not copied.
                        currentSectionObj = null;
                    }

                    // A header for an unknown section finds no object, so the header and its keys
                    // are left out of the output.
                    if (currentSectionObj != null)
                    {
                        // A single section's header is copied as written, keeping its spacing.
                        newIniFile.Add(iniLine);
                    }

                    oldSectionName = currentSectionName;
                    hashFoundKey.Clear();
                    sectionIndex = 0;
                    continue;
                }

                // セクションの中身であれば、指定のキーが無いか、セクションに存在しないキーがあるかをチェック
                var keyValue = iniLine.Split('=');
                keyValue[0] = keyValue[0].Trim().ToLowerInvariant();

                // Only the first line of each key in a section produces output, and nothing is
                // written while currentSectionObj is null.
                if (hashFoundKey.Add(keyValue[0]) && currentSectionObj != null)
                {
                    var outputArray = currentSectionObj.OutputSectionKeys(keyValue[0]);
                    newIniFile.AddRange(outputArray);
                }
            }

            // セクションは気がまでファイル上には存在するが、エラーが発生した場合は、それ以降のファイルが無いため、
            // エラーを出さないのは、最終行までチェックした場合のみ
            if (parseError == ParseIniFileError.Normal && oldSectionName == currentSectionName)
            {
                // Adds the missing keys of the last section, which has no later header to trigger
                // the append.
                parseError = AppendCurrentSection(oldSectionName, ref hashFoundKey, ref newIniFile);
            }

            // iniファイルの最終行までチェックしたが、記載されていないセクションがあったら、その分のiniKeyファイルを設定
            if (parseError == ParseIniFileError.Normal)
            {
                // AppendSections also adds into hashFoundSection, the same set used above.
                parseError = AppendSections(ref newIniFile, hashFoundSection);
            }

            // ファイルを更新する
            if (parseError == ParseIniFileError.Normal)
            {
                try
                {
                    // Writes UTF-8 without a byte order mark and replaces the whole file. A write
                    // failure returns -1 but leaves FileLastError unchanged.
                    Encoding enc = new UTF8Encoding(false);
                    File.WriteAllLines(targetFile, newIniFile, enc);
                }
                catch (Exception)
                {
                    result = -1;
                }
            }
            else
            {
                FileLastError = parseError;
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// 現セクションの未出力設定を保存する
        /// </summary>
        /// <param name="currentSection">現セクション</param>
        /// <param name="hashKey">出力済み設定のハッシュ</param>
        /// <param name="newIniFile">保存先のINIデータ</param>
        /// <returns></returns>
        private ParseIniFileError AppendCurrentSection(
            string currentSection,
            ref HashSet<string> hashKey,
            ref List<string> newIniFile)
        {
            var result = ParseIniFileError.Normal;

            // List sections were written whole at their first header, so nothing is added for
            // them.
            if (IsSectionList(currentSection))
            {
                return result;
            }

            var sectionObj = GetSectionInstance(currentSection);
            if (sectionObj != null)
            {
                // Receives the keys already written in this section. The lines it returns are
                // appended where the section ends in the output.
                var addList = sectionObj.AppendIniKey(hashKey);
                newIniFile.AddRange(addList);
            }

            // The result is never changed, so this always returns Normal.
            return result;
        }

        /// <summary>
        /// iniファイルの最後に現在持っているセクション情報を追加する
        /// </summary>
        /// <param name="newIniFile">保存先のINIデータ</param>
        /// <param name="hashSection">出力済みセクションのハッシュ</param>
        /// <returns></returns>
        private ParseIniFileError AppendSections(ref List<string> newIniFile, HashSet<string> hashSection)
        {
            var result = ParseIniFileError.Normal;

            // ismファイルにセクションの記載がなければ、コンフィグページにキャッシュしているインスタンスのcreateIniSectionで
            // セクション全体のkey=valueも作成して、iniファイルを再作成する
            var prop = _sectionPropertyTable.Keys;
            var keyList = new List<string>(prop);

            foreach (var section in keyList)
            {
                // Add succeeds only for sections not yet written, so sections already present in
                // the file are skipped.
                if (hashSection.Add(section))
                {
                    // Secret sections are never added when they are absent from the file.
                    if (!IsSecretSection(section))
                    {
                        ConfigurationSectionBase sectionObj;
                        if (!IsSectionList(section))
                        {
                            sectionObj = GetSectionInstance(section);
                            if (sectionObj != null)
                            {
                                newIniFile.Add("[" + section + "]");
                                var sectionList = sectionObj.OutputIniKeySection();
                                newIniFile.AddRange(sectionList);
                            }
                        }
                        else
                        {
                            // A list section gets one header per entry, so an empty list writes
                            // nothing, not even a header.
                            var index = 0;
                            while ((sectionObj = GetSectionListInstance(section, index++)) !=
                                   null)
                            {
                                newIniFile.Add("[" + section + "]");
                                var sectionList = sectionObj.OutputIniKeySection();
                                newIniFile.AddRange(sectionList);
                            }
                        }
                    }
                }
            }

            // Always returns Normal; no path here changes result.
            return result;
        }

        #endregion ファイルアクセス関連
    }
}
