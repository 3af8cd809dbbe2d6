/*
 * Encrypts and decrypts strings with RijndaelSimple using fixed static parameters identical to
 * those in ErrorEncrypter, so text encoded by either class decodes with the other.
 * LicenseGenerator encodes license keys with it and decodes them in readLicense.
 */
using com.dravirio.ECommerceApi.Encryption;

namespace com.dravirio.ECommerceApi.Util
{
	public class Gateway
	{	

		private  static string passPhrase        = "PASS_PHRASE_PLACEHOLDER";  
		private  static string saltValue         = "SALT_VALUE_PLACEHOLDER"; 
		private static string hashAlgorithm     = "SHA1";	
		private static int passwordIterations   = 2;
		private  static string initVector        = "INIT_VECTOR_16CH";
		private  static int keySize              = 256;

		public Gateway()
		{
			
		}
		
		public static string encode(string source)
		{
			return RijndaelSimple.Encrypt(source,passPhrase,saltValue,hashAlgorithm,passwordIterations,initVector,keySize);	
		}
		
		public static string decode(string source)
		{
			return RijndaelSimple.Decrypt(source,passPhrase,saltValue,hashAlgorithm,passwordIterations,initVector,keySize);	
		}
	}
}
