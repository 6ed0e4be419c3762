/*
 * Keyed XOR transform. SetKey must run first: it builds a 256-byte permutation from the key.
 * Encrypt and Decrypt then XOR each byte with one entry of that permutation.
 */
using UnityEngine;

public class DataEncrypter {
	private byte[] m_SBox1 = new byte[256] ;
	private byte[] m_SBox2 = new byte[256] ;

	/**
	 * 构造器
	 */
	public DataEncrypter() {
	}//end 构造函数
	
	public void SetKey(string pchKey) {
		int i;
		for (i = 0; i < 256; i++) {
			m_SBox1[i] = (byte)i;
		} // end for
		
		int j = 0;
		int keyLen = pchKey.Length;
		for (i = 0; i < 256; i++) {
			if (j == keyLen) {
				j = 0;
			} // end if
			// Repeats the key to fill 256 bytes, e.g. key "ab" gives a,b,a,b…. An empty key throws
			// here.
			m_SBox2[i] = (byte)pchKey[j++];
		}

		j = 0;
		for (i = 0; i < 256; i++) {
			j = (j + m_SBox1[i] + m_SBox2[i]) % 256;
			byte bySwap = m_SBox1[i];
			m_SBox1[i] = m_SBox1[j];
			m_SBox1[j] = bySwap;
		} // end for
		if (UnityEngine.Debug.isDebugBuild) {
        	Debug.Log ("SetKey!");
		}
	}
	
	public byte[] Decrypt (byte[] pchBuf, int iLen) {		
		int index = 0, x;
		for(index = 0; index < iLen; index++){
			// Byte 0 uses entry 7 and byte 249 wraps to entry 0. Both methods change pchBuf in
			// place and are identical, so applying either twice restores the input.
			x = (index+7)%256;
			pchBuf[index] = (byte)( pchBuf[index] ^ m_SBox1[x]);
		} // end for	
		
		return pchBuf;
	}//end Decrypt	
	
	public byte[] Encrypt (byte[] pchBuf, int iLen) {
		int index = 0, x;
		for(index = 0; index < iLen; index++){
			x = (index+7)%256;
			pchBuf[index] = (byte)( pchBuf[index] ^ m_SBox1[x]);
		} // end for
		
		return pchBuf;
	}//end Encrypt	
}//end class DataEncrypter
