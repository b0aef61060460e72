/*
 * XOR string cipher: each character is XORed with the key character at the same position, and the
 * key repeats when the text is longer. XORing with the same key character a second time cancels
 * the first, so a second call undoes the first. main logs one round trip.
 */
using UnityEngine;

public class MdCode {

	public MdCode()
	{
	}

	private static string strSecret = "<XOR_SECRET_KEY>";

	void Start () {
	}

	/**
	 * 字符串异或加密
	 */
	public static string encryptAndUncrypt( string src )
	{
		char[] arr = strSecret.ToCharArray();
		
		// 转化成字符数组
		char[] chrCode = src.ToCharArray();
		
		// 秘钥长度
		int nCodeLen = arr.Length;
		
		// 密钥下标
		int codePos = 0;
		char chrTemp;
		int srcLen = chrCode.Length;		
		for( int i = 0; i < srcLen; i++ )
		{
			// 如果密钥的长度小于需要加密的字符串的长度则利用密钥循环加密
			if( codePos >= nCodeLen )
				codePos = 0;
			chrTemp = ( char )( chrCode[ i ] ^ arr[ codePos ] );

            // When a character equals its key character, the XOR is zero and the character is left
            // unchanged. The second call then leaves it unchanged again.
            if (chrTemp > 0)
                chrCode[i] = chrTemp;

			codePos++;
		}
		
		// 返回字符串
		return new string( chrCode, 0, chrCode.Length );
	}

	public static void main()
	{
		string str = "zhangsan";
		string str1 = encryptAndUncrypt( str );
		Debug.Log( str1 );

		Debug.Log( "解密                ：" + encryptAndUncrypt( str1 ) + "|" );
	}
}
