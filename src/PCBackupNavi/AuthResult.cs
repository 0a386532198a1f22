using System;

namespace PCBackupNavi
{
    /// <summary>
    /// OAuth認証結果（認証画面が最後に到達したアドレスのクエリ）
    /// </summary>
    public class AuthResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="resultUri">認証画面の戻りアドレス</param>
        public AuthResult(Uri resultUri)
        {
            foreach (string sParam in resultUri.Query.TrimStart('?').Split('&'))
            {
                string[] sKeyValue = sParam.Split(new char[] { '=' }, 2);
                if (sKeyValue.Length < 2)
                {
                    continue;
                }
                string sValue = Uri.UnescapeDataString(sKeyValue[1].Replace('+', ' '));
                switch (sKeyValue[0])
                {
                    case "code":
                        this.AuthorizeCode = sValue;
                        break;
                    case "error":
                        this.ErrorCode = sValue;
                        break;
                    case "error_description":
                        this.ErrorDescription = sValue;
                        break;
                }
            }
        }

        //認証コード（ない場合はnull）
        public string AuthorizeCode { get; private set; }

        //認証エラー
        public string ErrorCode { get; private set; }

        //認証エラーの説明
        public string ErrorDescription { get; private set; }
    }
}
