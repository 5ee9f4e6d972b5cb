/*
 * Walks a string from a moving index. compareNext consumes a matching prefix, readToSign returns
 * text up to a delimiter and skips past it, and readToEnd returns the rest without moving. Each
 * call starts where the previous consuming call stopped.
 */
using System;

namespace pecastarter.util
{
    /// <summary>
    /// 文字列を先頭から順に解析しやすいようにする
    /// </summary>
    class StringReader
    {
        private String source;
        private int index;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="source">文字列</param>
        public StringReader(string source)
        {
            this.source = source;
            this.index = 0;
        }

        /// <summary>
        /// 先頭から文字列比較をする
        /// </summary>
        /// <param name="data">比較文字列</param>
        /// <returns>比較結果(作用付)、一致する場合true</returns>
        public bool compareNext(String data)
        {
            // The length check runs first, so Substring never reads past the end. On a mismatch
            // the index stays where it was.
            if (source.Length - index < data.Length || data != source.Substring(index, data.Length))
            {
                return false;
            }
            else
            {
                index += data.Length;
                return true;
            }
        }

        /// <summary>
        /// 文字を指定して先頭から取得する
        /// </summary>
        /// <param name="sign">終端文字</param>
        /// <returns>sign文字まで</returns>
        public String readToSign(String sign)
        {
            // count is the offset of sign from the current index. When sign is absent, an empty
            // string is returned and the index is left unchanged.
            int count = source.Substring(index).IndexOf(sign);
            if (count < 0)
            {
                return "";
            }
            String ret = source.Substring(index, count);
            // For example, with source "a,b" at index 0 and sign ",", count is 1, so "a" is
            // returned and index moves to 2.
            index += count + 1; //区切り文字の分もスキップ
            return ret;
        }

        /// <summary>
        /// 先頭から文字列をすべて取得する
        /// </summary>
        /// <returns>文字列全部</returns>
        public String readToEnd()
        {
            return source.Substring(index);
        }
    }
}
