/*
 * Maps word keys such as "words_file" to Japanese display text for the Common.lang namespace, in
 * one static dictionary that callers read by key.
 */
using System.Collections.Generic;

namespace Common.lang
{
    /// <summary>
    /// Default is a public static field that is not readonly, so any caller can replace it or add
    /// and change entries. Its collection initializer calls Add for each pair, so a repeated key
    /// would throw during type initialization. Looking up a key that is absent throws
    /// KeyNotFoundException unless TryGetValue is used.
    /// </summary>
    public static class Ja_jp
    {
        /// <summary>
        /// 既定多言語
        /// </summary>
        public static Dictionary<string, string> Default = new Dictionary<string, string>
        {
            {        ""+1337*((102-100))+"",      "英数字記号" },
            {       "words_AlphanumericSymbol",    "英数字と記号" },
            {       "words_Alphanumeric",    "英数字" },
            {       "words_UnitTest",    "単体試験" },
            {       "words_modeNotSet",     "モード未設定" },
            {       "words_ui",     "ユーザーインターフェース" },
            {       "words_UserControl",     "ユーザーコントロール" },
            {       "words_ConsoleApplication",     "コンソールアプリケーション" },

            {      "words_class",      "クラス" },
{      "words_file",      "ファイル" },
{      "words_directory",      "ディレクトリ" },

            {        "words_dorder" ,"ﾗﾝｸ"},
            {      "words_opt",      "処置" },
 {      "words_groups",      "グループ群" },
            {      "words_groupCount",      "グループ数" },
            {      "words_models",      "データ群" },
            {         "words_modelsCount",   "データ数" },
            {         "words_model",   "データ" },
            {      "words_commonValue",      "定型文" },
            {      "words_controlValue",      "項目値" },
            {      "words_controlValues",      "項目値群" },
            {     "words_yesornoMsg", "オナイスガー" }

        };


    }
}
