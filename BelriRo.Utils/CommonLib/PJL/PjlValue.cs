/*
 * Serializable holder for one PJL command's name, option, value, hex payload and integer result.
 * The two argument constructors set HexString to an empty string, and Value defaults to empty.
 * CanGetUnsupported decides from the command name alone whether an unsupported outcome may be
 * recorded.
 */
using System;

namespace BelriRo.Utils.CommonLib.PJL
{
    // SUPPRESS_SERIALIZABLE_POLICY -- PjlValues are serialized by design
    [Serializable]
    public class PjlValue
    {
        public string Command
        {
            get;
            set;
        }
        public string Option
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
        // PJLOBJ取得の際に、16進数で戻ってくるので、それを受け取っておく
        public string HexString
        {
            get;
            set;
        }
        public int Result
        {
            get;
            set;
        }

        /// <summary>
        /// This constructor leaves every string null and Result at 0.
        /// </summary>
        public PjlValue()
        {
        }

        public PjlValue(string command, string option, string value = "")
        {
            this.Command = command;
            this.Option = option;
            this.Value = value;
            this.HexString = string.Empty;
        }

        public PjlValue(string command, string option, string value, string hex)
        {
            this.Command = command;
            this.Option = option;
            this.Value = value;
            this.HexString = hex;
        }

        /// <summary>
        /// [unsupported]を記録する処理に通して良いかどうか
        /// </summary>
        /// <returns>未サポート記録OK:true /未サポート記録NG:false</returns>
        public bool CanGetUnsupported()
        {
            // String == compares ordinally and is case-sensitive, so "set" or "Set" returns false.
            return this.Command == "SET" || this.Command == "DEFAULT";
        }
    }
}
