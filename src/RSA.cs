/*
 * Extracts the RSA modulus and exponent from a Base64 public key by calling Mono's ASN.1 parser
 * through reflection. It parses twice: once for the outer structure, then again on the inner key
 * sequence, whose items 0 and 1 are copied into the ref arguments.
 */
using System;
using System.Reflection;
using UnityEngine;

// helper to parse ASN.1-encoded RSA public key

using System.Security.Cryptography;

internal class RSA {
	public RSA() {
	}

	public static void SimpleParseASN1(string publicKey, ref byte[] modulus,
										                ref byte[] exponent) {
		byte[] pubD = Convert.FromBase64String(publicKey);
		Type asn1 = Type.GetType("Mono.Security.ASN1");
		ConstructorInfo constructor =
			asn1.GetConstructor(new Type[] {typeof(byte[])});
		PropertyInfo asnValue = asn1.GetProperty("Value");
		PropertyInfo asnItem = asn1.GetProperty("Item");
		object k = constructor.Invoke(new object[] { pubD });
		object v1 = asnItem.GetValue(k, new object[] { 1 });
		byte[] pubM = (byte[]) asnValue.GetValue(v1, null);
		// A DER bit string starts with a byte counting unused bits, so that byte is skipped before
		// the rest is reparsed.
		byte[] mBytes = new byte[pubM.Length - 1];
		Array.Copy(pubM, 1, mBytes, 0, pubM.Length - 1);
		k = constructor.Invoke(new object[] { mBytes });
		object v = asnItem.GetValue(k, new object[] { 0 });
		object v2 = asnItem.GetValue(k, new object[] { 1 });
		modulus = (byte[])asnValue.GetValue(v, null);
		exponent = (byte[])asnValue.GetValue(v2, null);
	}
}
