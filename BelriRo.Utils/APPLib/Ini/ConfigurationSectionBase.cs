/*
 * Binds the keys of one INI section to properties of a derived class through attributes, checks
 * text values against those attributes, and writes the properties back out as key=value lines. The
 * constructor builds a key-to-property table for each instance. Parsing goes through SetKeyValue,
 * which sends list keys to CheckAndAddList and single keys to CheckAndSetIniKey; that routes to
 * the cipher, hash or plain typed setters, which validate first and assign by reflection only on
 * success. KeyAssignedInfo records which keys the input supplied, and AppendIniKey reads it to
 * choose the keys to write. A static extension sets one property by lambda through the same
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// Base for INI section classes: derived classes declare properties tagged with
    /// SectionKeyAttribute, and the members here discover, fill, validate and serialize them by
    /// reflection.
    /// </summary>
    [Serializable]
    public class ConfigurationSectionBase
    {
        /// <summary>
        /// Runtime type of the instance, set in the constructor, so it names the derived section
        /// class rather than this base.
        /// </summary>
        public Type SectionType { get; set; }
        /// <summary>
        /// Maps each section key to its property. A key with a cipher or hash attribute also gets a
        /// second entry, key + "." + Ext, pointing at the same property, so both the plain and the
        /// encoded spelling are accepted. Lookups use the default ordinal, case-sensitive
        /// comparison, so CheckAndSetIniKey, which lowercases its key first, only finds keys
        /// declared in lowercase.
        /// </summary>
        public Dictionary<string, PropertyInfo> KeyPropertyTable = new Dictionary<string, PropertyInfo>();
        /// <summary>
        /// Starts false for each base key but not for the .Ext variants. SetKeyValue sets an entry
        /// to true, adding it if absent, whenever a key is read, even if its value then fails the
        /// checks; AppendIniKey writes assigned keys unconditionally.
        /// </summary>
        public Dictionary<string, bool> KeyAssignedInfo = new Dictionary<string, bool>();
        /// <summary>
        /// Non-list key strings already accepted by SetKeyValue; a second occurrence of the same
        /// string is reported as a duplicate.
        /// </summary>
        private readonly HashSet<string> _hashKey = new HashSet<string>();

        /// <summary>
        /// Builds the key tables from attributes on the runtime type, including non-public
        /// properties. When two properties share a SectionItem, the first mapping is kept; the
        /// cipher and hash variants use Dictionary.Add, which throws ArgumentException if that key
        /// is already present.
        /// </summary>
        public ConfigurationSectionBase()
        {
            SectionType = GetType();

            //Obtain key information defined in the section
            var properties = SectionType.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance |
                                                       BindingFlags.Public);
            foreach (var property in properties)
            {
                var attribute =
                    (SectionKeyAttribute)Attribute.GetCustomAttribute(property, typeof(SectionKeyAttribute));
                if (attribute != null)
                {
                    var keyString = attribute.SectionItem;
                    if (!KeyPropertyTable.ContainsKey(keyString))
                    {
                        KeyPropertyTable.Add(keyString, property);
                        KeyAssignedInfo.Add(keyString, false);
                    }

                    var cipherKeyAttribute =
                        (CipherKeyAttribute)Attribute.GetCustomAttribute(property, typeof(CipherKeyAttribute));

                    if (cipherKeyAttribute != null)
                    {
                        // For example, SectionItem "smtp_pass" with Ext "enc" adds
                        // "smtp_pass.enc", so a file may hold either the plain or the encoded form
                        // of the same setting.
                        string cipherKeyString = keyString + "." + cipherKeyAttribute.Ext;
                        KeyPropertyTable.Add(cipherKeyString, property);
                    }

                    var hashKeyAttribute =
                        (HashKeyAttribute)Attribute.GetCustomAttribute(property, typeof(HashKeyAttribute));

                    if (hashKeyAttribute != null)
                    {
                        string hashKeyString = keyString + "." + hashKeyAttribute.Ext;
                        KeyPropertyTable.Add(hashKeyString, property);
                    }
                }
            }
        }

        /// <summary>
        /// Check whether the key is defined in the section
        /// </summary>
        /// <param name="key">Key to be checked</param>
        /// <returns>true:defined, false:not defined</returns>
        public bool IsKeyValid(string key)
        {
            // Also true for the key + "." + Ext variants added for cipher and hash properties.
            return KeyPropertyTable.ContainsKey(key);
        }

        /// <summary>
        /// Check whether the key is defined in the section as a list
        /// </summary>
        /// <param name="key">Key to be checked</param>
        /// <returns>true:list, false:not a list</returns>
        public bool IsList(string key)
        {
            var isList = false;

            if (KeyPropertyTable.ContainsKey(key))
            {

                var type = KeyPropertyTable[key].PropertyType;
                // Only a property declared exactly as List<T> counts; a key missing from the
                // table, or a property of another collection type, gives false.
                if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    isList = true;
                }
            }
            return isList;
        }

        /// <summary>
        /// Adjust properties of the settings section class to the settings defined in the Ini file
        /// </summary>
        /// <param name="key">Key to be checked</param>
        /// <param name="value">Value to be checked</param>
        /// <returns>0:normal     0:other Error</returns>
        public virtual ConfigurationControlBase.ParseIniFileError CheckAndSetIniKey(string key, string value)
        {
            // The key is lowercased because the table compares keys ordinally; "Enable" becomes
            // "enable" before the lookup.
            key = key.ToLowerInvariant();
            if (!KeyPropertyTable.ContainsKey(key))
            {
                return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }

            // Cipher and hash attributes are checked before any type dispatch, so those properties
            // go to CheckAndSetCipherKey or CheckAndSetHashKey with the duplicate check on,
            // whichever of the two key spellings was used.
            var property = KeyPropertyTable[key];
            var cipherKeyAttribute = (CipherKeyAttribute)Attribute.GetCustomAttribute(property, typeof(CipherKeyAttribute));
            if (cipherKeyAttribute != null)
            {
                return CheckAndSetCipherKey(key, value, cipherKeyAttribute.Ext, true);
            }

            var hashKeyAttribute = (HashKeyAttribute)Attribute.GetCustomAttribute(property, typeof(HashKeyAttribute));
            if (hashKeyAttribute != null)
            {
                return CheckAndSetHashKey(key, value, hashKeyAttribute.Ext, true);
            }

            // Plain keys go straight to the type-based validation and assignment.
            return CheckAndSetTempValue(KeyPropertyTable[key], value);
        }

        /// <summary>
        /// Check value and set to temporaryconfiguration value container
        /// </summary>
        /// <param name="property">The property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>0:normal     0:other Error</returns>
        public ConfigurationControlBase.ParseIniFileError CheckAndSetTempValue(PropertyInfo property, string value)
        {
            // Dispatches on the property's type code. Each typed helper assigns the property only
            // when the value passes, so a rejected value leaves the previous one in place.
            ConfigurationControlBase.ParseIniFileError error = ConfigurationControlBase.ParseIniFileError.Normal;
            //Check type of initial value, Check and set value according to the type
            switch (Type.GetTypeCode(property.PropertyType))
            {
                // Enums whose underlying type is int also report TypeCode.Int32, so IsEnum
                // separates them from plain ints.
                case TypeCode.Int32:
                    error = property.PropertyType.IsEnum
                        ? CheckAndSetEnum(property, value)
                        : CheckAndSetInt(property, value);
                    break;
                case TypeCode.String:
                    // A string property with DateFormatAttribute is checked as a date format
                    // pattern, and one with TimeKeyAttribute as an hours:minutes time; DateFormat
                    // wins if both are present, and other strings get the length and regex checks.
                    var dateTimeKey = (DateFormatAttribute)Attribute.GetCustomAttribute(property, typeof(DateFormatAttribute));
                    if (dateTimeKey != null)
                    {
                        error = CheckAndSetDateFormat(property, value);
                        break;
                    }

                    var timeKey = (TimeKeyAttribute)Attribute.GetCustomAttribute(property, typeof(TimeKeyAttribute));
                    if (timeKey != null)
                    {
                        error = CheckAndSetTime(property, value);
                        break;
                    }

                    error = CheckAndSetString(property, value);
                    break;
                case TypeCode.Boolean:
                    error = CheckAndSetBool(property, value);
                    break;
                // Lists report TypeCode.Object and land here along with other types; list keys are
                // filled through CheckAndAddList or CheckAndSetList instead.
                default:
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    break;
            }

            return error;
        }

        public int CheckAndSetList(PropertyInfo property, List<string> checkList)
        {
            int failedIndex = 0;
            int index = 0;
            if (property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
            {
                // The property is looked up by name on the runtime type and set through
                // InvokeMember with NonPublic, so a private setter such as EmailTo's still takes
                // the new list.
                var baseType = GetType().GetProperty(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).PropertyType;
                var obj = Activator.CreateInstance(baseType);
                GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance |
                    BindingFlags.Public | BindingFlags.SetProperty, null, this, new[] { obj });
                foreach (var item in checkList)
                {
                    index += 1;
                    if (!CheckAndAddList(property, item))
                    {
                        failedIndex = index;
                        break;
                    }
                }
            }

            return failedIndex;
        }

        /// <summary>
        /// Check value, set int type value to temporaryconfiguration value container
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError CheckAndSetInt(PropertyInfo property, string value)
        {
            // CheckInt has already parsed the value; the second TryParse produces the int to
            // assign and succeeds whenever CheckInt returned Normal.
            var error = CheckInt(property, value);
            int result;
            if ((error == ConfigurationControlBase.ParseIniFileError.Normal) && int.TryParse(value, out result))
            {
                GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { result });
            }
            return error;
        }

        /// <summary>
        /// Check value, set string type value to configuration container
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError CheckAndSetString(PropertyInfo property, string value)
        {
            var error = CheckString(property, value);
            if (error == ConfigurationControlBase.ParseIniFileError.Normal)
            {
                GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { value });
            }
            return error;
        }

        /// <summary>
        /// Appends one non-empty value to a list property if it passes CheckString and is not
        /// already in the list, compared exactly and case-sensitively. Returns false for null or
        /// empty, a failed check or a duplicate, and the list is then left as it was.
        /// </summary>
        public bool CheckAndAddList(PropertyInfo property, string value)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(value))
            {
                if (CheckString(property, value) != ConfigurationControlBase.ParseIniFileError.Normal)
                {
                    result = false;
                }
                else
                {
                    // The getter may hand back a copy, as EmailTo returns a deep copy, so the list
                    // is changed locally and then assigned back through the setter; adding to the
                    // returned copy alone would not change the stored list.
                    var list = (List<string>)property.GetValue(this);
                    if (!list.Contains(value))
                    {
                        list.Add(value);
                        var baseType = GetType().GetProperty(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).PropertyType;
                        var obj = Activator.CreateInstance(baseType);
                        obj = list;
                        GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { obj });
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Check value, set enum value to configuration container
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError CheckAndSetEnum(PropertyInfo property, string value)
        {
            // FindEnumName turns the INI token into a member name, and Enum.Parse then converts
            // that name into a value of the property's enum type.
            var enumName = string.Empty;
            var error = FindEnumName(property, value, ref enumName);
            if (error == ConfigurationControlBase.ParseIniFileError.Normal)
            {
                var enumValue = Enum.Parse(property.GetValue(this).GetType(), enumName);
                GetType().InvokeMember(property.Name, BindingFlags.SetProperty | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, this, new[] { enumValue });
            }
            return error;
        }

        /// <summary>
        /// Confirm whether the value is acceptable
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError CheckInt(PropertyInfo property, string value)
        {
            // Fails for anything int.TryParse rejects, including numbers outside the int range
            // such as "3000000000". With ValidationValueAttribute both bounds are inclusive: with
            // Min 1 and Max 100, "1" and "100" pass while "0" and "101" fail.
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            int intValue;
            if (int.TryParse(value, out intValue))
            {
                var validation = (ValidationValueAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationValueAttribute));
                if (validation != null)
                {
                    if (validation.Max < intValue)
                    {
                        error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    if (validation.Min > intValue)
                    {
                        error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                }
            }
            else
            {
                error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }

            return error;
        }

        /// <summary>
        /// Confirm whether the value is acceptable
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        public ConfigurationControlBase.ParseIniFileError CheckString(PropertyInfo property, string value)
        {
            // Applies the optional length and regex attributes. Each failed check sets the same
            // error, so the result only says whether the value passed, and without either
            // attribute every value passes.
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            var validationLength =
                (ValidationLengthAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationLengthAttribute));
            var validationRegEx =
                (ValidationRegExAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationRegExAttribute));

            if (validationLength != null)
            {
                // Length limits are inclusive: with MinLength 5 and MaxLength 255, a 5-character
                // value passes and a 4-character one fails.
                if (value.Length < validationLength.MinLength ||
                    validationLength.MaxLength < value.Length)
                {
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                }
            }

            if (validationRegEx != null)
            {
                // An empty value skips the regex, so it passes whenever the length attribute
                // allows length 0. Regex.IsMatch succeeds on a match anywhere in the string unless
                // the pattern is anchored.
                if ((value != string.Empty) && !Regex.IsMatch(value, validationRegEx.Reg))
                {
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                }
            }

            return error;
        }

        /// <summary>
        /// Acquire enum value corresponding to the value specified in Ini file
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <param name="name">The name of item</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError FindEnumName(PropertyInfo property, string value, ref string name)
        {
            ConfigurationControlBase.ParseIniFileError error;
            // Searches the members of the property's enum type for one whose
            // EnumKeyValInfoAttribute.Keyval equals the value, ignoring case; a member without
            // that attribute can never match. An empty value, or no match, returns
            // SyntaxErrorInvalidKeyDefinition and leaves name unchanged.
            if (value != string.Empty)
            {
                error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                // The enum type is taken from the property's current boxed value rather than from
                // PropertyType.
                var item = property.GetValue(this).GetType();
                foreach (string enumName in Enum.GetNames(item))
                {
                    var keyValInfoAttribute =
                        (EnumKeyValInfoAttribute)
                        (item?.GetField(enumName).GetCustomAttribute(typeof(EnumKeyValInfoAttribute), false));
                    if (keyValInfoAttribute == null)
                    {
                        continue;
                    }
                    // For example, a member tagged with Keyval "Daily" is chosen for "daily" or
                    // "DAILY"; the first match in GetNames order wins.
                    if (value.Equals(keyValInfoAttribute.Keyval, StringComparison.OrdinalIgnoreCase))
                    {
                        error = ConfigurationControlBase.ParseIniFileError.Normal;
                        name = enumName;
                        break;
                    }
                }
            }
            else
            {
                error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }


            return error;
        }

        /// <summary>
        /// Check value, set bool value to configuration container
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        private ConfigurationControlBase.ParseIniFileError CheckAndSetBool(PropertyInfo property, string value)
        {
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            // Only the exact lowercase tokens "yes" and "no" are accepted; "Yes", "true" or "1"
            // return the error without changing the property.
            if (value.Equals("yes"))
            {
                GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { true });
            }
            else if (value.Equals("no"))
            {
                GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { false });
            }
            else
            {
                error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }
            return error;
        }

        /// <summary>
        /// Confirm whether the value is acceptable (Time Type)
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        public ConfigurationControlBase.ParseIniFileError CheckAndSetTime(PropertyInfo property, string value)
        {
            // The pattern comes from the property's TimeKeyAttribute; without that attribute a
            // non-empty value returns Normal and nothing is assigned.
            var error = ConfigurationControlBase.ParseIniFileError.Normal;

            if (value != string.Empty)
            {
                var validation =
                    (TimeKeyAttribute)Attribute.GetCustomAttribute(property, typeof(TimeKeyAttribute));
                if (validation != null)
                {
                    if (!Regex.IsMatch(value, validation.Reg))
                    {
                        error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else
                    {
                        // Once the pattern matches, hours and minutes are each written with two
                        // digits, so "7:5" is stored as "07:05". This needs the pattern to admit
                        // only an integer before and after the first colon, since int.Parse throws
                        // on anything else.
                        var hhmm = value.Split(':');
                        GetType().InvokeMember(property.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, this, new object[] { int.Parse(hhmm[0]).ToString("D2") + ":" + int.Parse(hhmm[1]).ToString("D2") });
                    }
                }
            }
            else
            {
                error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }

            return error;
        }

        /// <summary>
        /// Check value, set date format value to configuration container
        /// </summary>
        /// <param name="property">Property to be checked and updated</param>
        /// <param name="value">The value to be checked</param>
        /// <returns>See ParseIniFileError</returns>
        public ConfigurationControlBase.ParseIniFileError CheckAndSetDateFormat(PropertyInfo property, string value)

        {
            // Check whether value is empty
            if (value == string.Empty)
            {
                // Empty values are rejected before any other check.
                return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }

            var validationLength =
                (ValidationLengthAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationLengthAttribute));

            // Check length
            if (validationLength != null)
            {
                if (value.Length < validationLength.MinLength ||
                    validationLength.MaxLength < value.Length)
                {
                    return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                }
            }

            // Check and set date format value
            try
            {
                // The value is tried as a format string on the current time with en-US culture.
                // ToString throws FormatException for an invalid pattern, for example a single
                // letter that is not a standard specifier, and the catch turns any exception into
                // the error. The formatted result is discarded and the raw pattern text is stored.
                DateTime.Now.ToString(value, new CultureInfo("en-US"));
                GetType().InvokeMember(property.Name,
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty,
                    null,
                    this, new object[] { value });
            }
            catch (Exception)
            {
                return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }
            return ConfigurationControlBase.ParseIniFileError.Normal;
        }

        /// <summary>
        /// Check whether the the initial value is designated to the acceptable value
        /// </summary>
        /// <param name="key">特定する設定情報のキー</param>
        /// <param name="value">初期値</param>
        /// <returns>0:正常　0:その他のエラー</returns>
        public ConfigurationControlBase.ParseIniFileError SetKeyValue(string key, string value)

        {
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            // Set before any check, so a key counts as assigned even when its value is then
            // rejected.
            KeyAssignedInfo[key] = true;
            // List keys may repeat, each occurrence appending one value, and a repeated value is
            // rejected by CheckAndAddList; non-list keys are accepted once per instance.
            if (IsList(key))
            {
                if (!CheckAndAddList(KeyPropertyTable[key], value))
                {
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                }
            }
            else
            {
                // _hashKey.Add returns false for a key string already seen, so a second "enable="
                // line in the same section yields the duplicate error.
                if (_hashKey.Add(key))
                {
                    error = CheckAndSetIniKey(key, value);
                }
                else
                {
                    //Duplicated Key定義エラー
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition;
                }
            }
            return error;
        }

        /// <summary>
        /// Output Ini file
        /// </summary>
        /// <returns>出力文字列</returns>
        public List<string> OutputSectionKeys(string key)
        {
            var outputList = new List<string>();
            // Returns every line for the key: one line per element for a list, otherwise one line,
            // or none when OutputIniKey returns an empty string.
            if (IsList(key))
            {
                // Both output helpers are found by name on the runtime type with GetMethod and
                // invoked by reflection.
                outputList = (List<string>)GetType().GetMethod("OutputIniKeyList").Invoke(this, new object[] { key }); ;
            }
            else
            {
                var strLine = (string)GetType().GetMethod("OutputIniKey").Invoke(this, new object[] { key });
                if (!string.IsNullOrEmpty(strLine))
                {
                    outputList.Add(strLine);
                }
            }

            return outputList;
        }

        public List<string> OutputIniKeyList(string key)
        {
            return ((List<string>)GetType().GetProperty(KeyPropertyTable[key].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(this)).Select(i => key + "=" + i).ToList();

        }

        public string OutputIniKey(string key)
        {
            // Builds one key=value line from the property's current value and returns an empty
            // string for type codes not handled below and for cipher or hash keys it does not
            // write.
            var line = string.Empty;
            var property = GetType().GetProperty(KeyPropertyTable[key].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            switch (Type.GetTypeCode(property.PropertyType))
            {
                case TypeCode.Int32:
                    // Enums are written as their Keyval token and plain ints as digits; a negative
                    // int writes the bare "key=" (see OutputInt).
                    line = property.PropertyType.IsEnum ? key + "=" + OutputEnum(key) : key + "=" + OutputInt(key);
                    break;
                case TypeCode.String:
                    var cipherKeyAttribute = (CipherKeyAttribute)Attribute.GetCustomAttribute(property, typeof(CipherKeyAttribute));
                    if (cipherKeyAttribute != null)
                    {
                        // Cipher properties are written only under the encoded key. Called with
                        // the plain key, a non-empty value is encrypted with CryptKey and written
                        // as key + "." + Ext; an empty value, or a key that already ends in Ext,
                        // gives no line. For example, "smtp_pass" holding a value, with Ext "enc",
                        // gives "smtp_pass.enc=" followed by the portable encrypted text.
                        if (!key.EndsWith(cipherKeyAttribute.Ext))
                        {
                            string strOutput = OutputString(key);
                            if (!string.IsNullOrEmpty(strOutput))
                            {
                                string cipherKeyString = key + "." + cipherKeyAttribute.Ext;
                                var cipherString = new BelriRo.Utils.CommonLib.Utility.CipherString();
                                cipherString.EncryptString(strOutput, cipherKeyAttribute.CryptKey);
                                line = cipherKeyString + "=" + cipherString.GetPortableString();
                            }
                        }
                        break;
                    }

                    var hashKeyAttribute = (HashKeyAttribute)Attribute.GetCustomAttribute(property, typeof(HashKeyAttribute));
                    if (hashKeyAttribute != null)
                    {
                        // CheckAndSetHashKey stores the portable hash string rather than the plain
                        // text, so that value is written unchanged under key + "." + Ext; as with
                        // cipher keys, an empty value or an Ext-suffixed key gives no line.
                        if (!key.EndsWith(hashKeyAttribute.Ext))
                        {
                            string strOutput = OutputString(key);
                            if (!string.IsNullOrEmpty(strOutput))
                            {
                                string hashKeyString = key + "." + hashKeyAttribute.Ext;
                                line = hashKeyString + "=" + strOutput;
                            }
                        }
                        break;
                    }

                    // Plain strings are written as they are; a null or empty value gives "key=".
                    line = key + "=" + OutputString(key);
                    break;
                case TypeCode.Boolean:
                    line = key + "=" + OutputBool(key);
                    break;
            }

            return line;
        }

        private string OutputInt(string key)
        {
            var value = KeyPropertyTable[key].GetValue(this);
            // Negative values are written as an empty value, so -1 produces "key=" while 0
            // produces "key=0".
            return ((int)value) >= 0 ? value.ToString() : string.Empty;
        }

        private string OutputEnum(string key)
        {
            var result = string.Empty;
            var item = KeyPropertyTable[key].GetValue(this).GetType();
            // Enum.GetName returns null for a value that matches no member, which gives an empty
            // token; a defined member is written as its EnumKeyValInfoAttribute.Keyval, the same
            // token FindEnumName reads back.
            var name = Enum.GetName(item, KeyPropertyTable[key].GetValue(this));
            if (name != null)
            {
                var keyValInfoAttribute = (EnumKeyValInfoAttribute)(item.GetField(name).GetCustomAttribute(typeof(EnumKeyValInfoAttribute), false));
                result = keyValInfoAttribute.Keyval;
            }
            return result;
        }

        private string OutputString(string key)
        {
            return (string)(KeyPropertyTable[key].GetValue(this));
        }

        private string OutputBool(string key)
        {
            // Mirrors CheckAndSetBool: true becomes "yes" and false becomes "no".
            return (bool)(KeyPropertyTable[key].GetValue(this)) ? "yes" : "no";
        }

        /// <summary>
        /// Collects this section's lines from the runtime type's properties in reflection order.
        /// hashKey is shared with the caller: a SectionItem is written only if Add succeeds, so a
        /// key already in the set, from this section or an earlier call, is skipped, and a null set
        /// skips every key. Lists are written when non-empty, assigned keys always, and other keys
        /// only with ForceOutput or a cipher or hash attribute, then only if the line is non-empty.
        /// </summary>
        public List<string> AppendIniKey(HashSet<string> hashKey)
        {
            var allSectionOutput = new List<string>();
            var properties = GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // Output PWD key and setting key that user modified.
            foreach (var property in properties)
            {
                var sectionAttribute = (SectionKeyAttribute)Attribute.GetCustomAttribute(property, typeof(SectionKeyAttribute));

                // Check to avoid export duplicated key
                if (sectionAttribute == null || hashKey == null || sectionAttribute.SectionItem == null || !hashKey.Add(sectionAttribute.SectionItem))
                {
                    continue;
                }
                if (IsList(sectionAttribute.SectionItem))
                {
                    var list = property.GetValue(this);
                    // Count is read by reflection on the property's list type; an empty list
                    // writes nothing, not even the bare key.
                    if ((int)property.PropertyType.GetProperty(@"Count").GetValue(list) > 0)
                    {
                        var sectionOutput = OutputIniKeyList(sectionAttribute.SectionItem);
                        allSectionOutput.AddRange(sectionOutput);
                    }

                    continue;
                }
                //Output if modified in WEB
                if (KeyAssignedInfo.TryGetValue(sectionAttribute.SectionItem, out var value) && value)
                {
                    // Assigned keys are added even when OutputIniKey returns an empty string, for
                    // example a cipher key whose value is empty.
                    string strLine = OutputIniKey(sectionAttribute.SectionItem);
                    allSectionOutput.Add(strLine);

                    continue;
                }

                //Output forced keys and cipher or hash keys
                var cipherKeyAttribute =
                    (CipherKeyAttribute)Attribute.GetCustomAttribute(property, typeof(CipherKeyAttribute));

                var hashKeyAttribute =
                    (HashKeyAttribute)Attribute.GetCustomAttribute(property, typeof(HashKeyAttribute));
                // Unassigned keys reach this point; without ForceOutput or a cipher or hash
                // attribute they are not written at all, and an empty line from OutputIniKey is
                // dropped.
                if (sectionAttribute.ForceOutput || (cipherKeyAttribute != null) || (hashKeyAttribute != null))
                {
                    string strLine = OutputIniKey(sectionAttribute.SectionItem);
                    if (!string.IsNullOrEmpty(strLine))
                    {
                        allSectionOutput.Add(strLine);
                    }
                }
            }

            return allSectionOutput;
        }

        public virtual List<string> OutputIniKeySection()
        {
            var allSectionOutput = new List<string>();
            // Starts from an empty set so that every key of this section is considered; the method
            // is virtual so a derived section can replace its output.
            var sectionOutput = AppendIniKey(new HashSet<string>());
            allSectionOutput.AddRange(sectionOutput);

            return allSectionOutput;
        }

        /// <summary>
        /// Checks that every public property whose SectionKeyAttribute has ForceOutput set holds a
        /// value: a list needs at least one element and any other property must be non-null. The
        /// first failing key is returned through errorItem and the search stops; with no failure
        /// errorItem is untouched and Normal is returned. Value-type properties such as bool or int
        /// are never null, and an empty string counts as present.
        /// </summary>
        public ConfigurationControlBase.ParseIniFileError CheckIndispensableKeys(ref string errorItem)
        {
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            // Unlike the constructor, this reads only public properties, so a non-public
            // ForceOutput property is not checked.
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                var sectionAttribute =
                    (SectionKeyAttribute)Attribute.GetCustomAttribute(property, typeof(SectionKeyAttribute));
                if ((sectionAttribute == null) || !sectionAttribute.ForceOutput)
                {
                    continue;
                }

                var value = property.GetValue(this);
                if (IsList(sectionAttribute.SectionItem))
                {
                    // Cast to the non-generic IList so that any List<T> element type works.
                    if (((System.Collections.IList)value).Count == 0)
                    {
                        errorItem = sectionAttribute.SectionItem;
                        error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                        break;
                    }
                }
                else
                {
                    // A cipher or hash value cleared by an empty input is set to null and so fails
                    // here.
                    if (value != null)
                    {
                        continue;
                    }

                    errorItem = sectionAttribute.SectionItem;
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    break;
                }
            }

            return error;
        }

        public virtual ConfigurationControlBase.ParseIniFileError CheckSectionSetting(ref string errorItem)
        {
            // Default section check; derived sections can override it to add their own rules.
            return CheckIndispensableKeys(ref errorItem);
        }

        /// <summary>
        /// Check duplicated list and Normal value
        /// </summary>
        /// <param name="property"></param>
        /// <param name="checkList"></param>
        /// <returns></returns>
        public int CheckAllListString(PropertyInfo property, List<string> checkList)
        {
            int failedIndex = 0;
            int index = 0;
            if (property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
            {
                List<string> checkDuplicatedList = new List<string>();
                foreach (var item in checkList)
                {
                    index += 1;
                    if (!string.IsNullOrEmpty(item))
                    {
                        if (checkDuplicatedList.Contains(item))
                        {
                            failedIndex = index;
                            break;
                        }
                        checkDuplicatedList.Add(item);
                    }

                    if (CheckString(property, item) != ConfigurationControlBase.ParseIniFileError.Normal)
                    {
                        failedIndex = index;
                        break;
                    }

                    if (string.IsNullOrEmpty(item))
                    {
                        failedIndex = index;
                        break;
                    }
                }
            }

            return failedIndex;
        }

        /// <summary>
        /// Sets a cipher-protected string property from either its plain key or its Ext key. If the
        /// property already holds a non-empty value, an empty input clears it to null and returns
        /// Normal; any other input is a duplicate when doDuplicationCheck is true, and since both
        /// spellings share one property, the second of "smtp_pass" and "smtp_pass.enc" in a file is
        /// reported.
        /// </summary>
        public ConfigurationControlBase.ParseIniFileError CheckAndSetCipherKey(string key, string value, string ext, bool doDuplicationCheck = false)
        {
            if (!string.IsNullOrEmpty((string)KeyPropertyTable[key].GetValue(this)))
            {
                //MailGatewayPassword ボタンから、値がブランクなら、クリア
                if (value == string.Empty)
                {
                    KeyPropertyTable[key].SetValue(this, null);
                    return ConfigurationControlBase.ParseIniFileError.Normal;
                }

                if (doDuplicationCheck)
                {
                    return ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition;
                }
            }

            // A value under the Ext key is encrypted text and is decrypted with the attribute's
            // CryptKey; either way the plain text is validated and stored by CheckAndSetTempValue.
            // With doDuplicationCheck false, a non-empty input replaces the current value.
            if (key.EndsWith(ext))
            {
                var cipher = new BelriRo.Utils.CommonLib.Utility.CipherString();
                var cipherKeyAttribute = (CipherKeyAttribute)Attribute.GetCustomAttribute(KeyPropertyTable[key], typeof(CipherKeyAttribute));
                try
                {
                    // Load parses the portable text and DecryptString recovers the plain value;
                    // the bare catch treats any exception from either as a malformed value.
                    cipher.Load(value, cipherKeyAttribute.CryptKey);
                    value = cipher.DecryptString(cipher.CryptoString, cipherKeyAttribute.CryptKey);
                }
                catch
                {
                    return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                }
            }

            return CheckAndSetTempValue(KeyPropertyTable[key], value);
        }

        /// <summary>
        /// Stores a hash instead of plain text, with the same clear and duplicate rules as
        /// CheckAndSetCipherKey. A plain-key value is first validated by storing it through
        /// CheckAndSetTempValue and then replaced by PasswordHash's portable string; an Ext-key
        /// value is taken as an existing hash string and is only validated and stored.
        /// </summary>
        public ConfigurationControlBase.ParseIniFileError CheckAndSetHashKey(string key, string value, string ext, bool doDuplicationCheck = false)
        {
            var error = ConfigurationControlBase.ParseIniFileError.Normal;
            if (!string.IsNullOrEmpty((string)KeyPropertyTable[key].GetValue(this)))
            {
                //MailGatewayPassword ボタンから、値がブランクなら、クリア
                if (value == string.Empty)
                {
                    KeyPropertyTable[key].SetValue(this, null);
                    return error;
                }

                if (doDuplicationCheck)
                {
                    error = ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition;
                    return error;
                }
            }

            // Saved so that a failed final store can restore it; without this, the plain text
            // written by the first validation step would stay in the property.
            var previousValue = KeyPropertyTable[key].GetValue(this);
            if (!key.EndsWith(ext))
            {
                // A failure here returns at once; the typed setters assign only on success, so the
                // property is still unchanged.
                if ((error = CheckAndSetTempValue(KeyPropertyTable[key], value)) != ConfigurationControlBase.ParseIniFileError.Normal)
                {
                    return error;
                }

                var passwordHash = new BelriRo.Utils.CommonLib.Utility.PasswordHash();
                passwordHash.Create(value);
                value = passwordHash.GetPortableString();
            }
            // For the Ext key this is the only store; for the plain key it overwrites the plain
            // text just stored with the hash.
            error = CheckAndSetTempValue(KeyPropertyTable[key], value);
            if (error != ConfigurationControlBase.ParseIniFileError.Normal)
            {
                KeyPropertyTable[key].SetValue(this, previousValue);
            }
            return error;
        }
    }

    /// <summary>
    /// Extension methods that set one section property by lambda, reusing the INI validation.
    /// </summary>
    public static class ConfigurationPropertySetHelper
    {
        /// <summary>
        /// Sets the property selected by lambda, for example s =&gt; s.ConnectionErrorDurationDay,
        /// from a typed value; the lambda body must be a direct property access. The value is
        /// turned into its INI text form and sent through the same checks as a parsed file. Returns
        /// 0 on success, the 1-based position of the first rejected item for a list, and 1 for
        /// other failures.
        /// </summary>
        public static int CheckAndSet<T, TP>(this T obj, Expression<Func<T, TP>> lambda, TP value) where T : ConfigurationSectionBase
        {
            int error = 0;
            ConfigurationControlBase.ParseIniFileError iniError = ConfigurationControlBase.ParseIniFileError.Normal;
            var classObject = (ConfigurationSectionBase)obj;
            var node = lambda.Body as MemberExpression;
            var memberInfo = node?.Member;
            var property = memberInfo as PropertyInfo;
            switch (Type.GetTypeCode(property.PropertyType))
            {
                case TypeCode.Int32:
                    // An enum value's ToString gives its member name, which is replaced by the
                    // member's Keyval so FindEnumName can match it; a member without the
                    // attribute, or an undefined value, is passed on as its name or number.
                    var intText = value.ToString();
                    if (property.PropertyType.IsEnum)
                    {
                        var keyValInfo = (EnumKeyValInfoAttribute)property.PropertyType.GetField(intText)?.GetCustomAttribute(typeof(EnumKeyValInfoAttribute), false);
                        intText = keyValInfo?.Keyval ?? intText;
                    }
                    iniError = classObject.CheckAndSetTempValue(property, intText);
                    break;
                case TypeCode.String:
                    var cipherKeyAttribute = (CipherKeyAttribute)Attribute.GetCustomAttribute(property, typeof(CipherKeyAttribute));
                    if (cipherKeyAttribute != null)
                    {
                        var sectionKeyAttribute = (SectionKeyAttribute)Attribute.GetCustomAttribute(property, typeof(SectionKeyAttribute));
                        // Cipher and hash properties go through their own setters under the base
                        // SectionItem key with doDuplicationCheck false, so a non-empty value
                        // replaces the current one and an empty value clears a non-empty one.
                        iniError = classObject.CheckAndSetCipherKey(sectionKeyAttribute.SectionItem, value.ToString(), cipherKeyAttribute.Ext, false);
                    }
                    else
                    {
                        var hashKeyAttribute = (HashKeyAttribute)Attribute.GetCustomAttribute(property, typeof(HashKeyAttribute));
                        if (hashKeyAttribute != null)
                        {
                            var sectionKeyAttribute = (SectionKeyAttribute)Attribute.GetCustomAttribute(property, typeof(SectionKeyAttribute));
                            iniError = classObject.CheckAndSetHashKey(sectionKeyAttribute.SectionItem, value.ToString(), hashKeyAttribute.Ext, false);
                        }
                        else
                        {
                            iniError = classObject.CheckAndSetTempValue(property, value.ToString());
                        }
                    }
                    break;
                default:
                    var type = property.PropertyType;
                    if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        // The whole list is checked by CheckAllListString before CheckAndSetList
                        // replaces the stored list, so a rejected list leaves the old one in
                        // place.
                        var checkList = (List<string>)(System.Collections.IList)value;
                        error = classObject.CheckAllListString(property, checkList);
                        if (error == 0)
                        {
                            error = classObject.CheckAndSetList(property, checkList);
                        }

                    }
                    else
                    {
                        // Other types report FileNotFound, which the final step maps to 1 like any
                        // other failure.
                        iniError = ConfigurationControlBase.ParseIniFileError.FileNotFound;
                    }
                    break;
            }

            // Any ParseIniFileError other than Normal becomes 1; the list path leaves iniError at
            // Normal and keeps its own index.
            if (iniError != ConfigurationControlBase.ParseIniFileError.Normal)
            {
                error = 1;
            }
            return error;
        }
    }
}
