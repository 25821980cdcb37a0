using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using LitJson;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Data.SQLite;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
namespace Tools
{
	[GeneratedCode("xsd", "2.0.50727.1432")]
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	public class returnStateType
	{
		private string returnCodeField;

		private string returnMessageField;
		public string returnCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.returnCodeField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.returnCodeField = value; }
		}
		public string returnMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.returnMessageField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.returnMessageField = value; }
		}

	}
	[Serializable]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "2.0.50727.1432")]
	[DebuggerStepThrough]
	public class subPackageType
	{
		private string idField;

		private string contentField;

		private paramListType[] paramListField;
		public string id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.idField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.idField = value; }
		}
		public string content
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.contentField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.contentField = value; }
		}
		[XmlElement("paramList")]
		public paramListType[] paramList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.paramListField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.paramListField = value; }
		}

	}
	[DebuggerStepThrough]
	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.1432")]
	[DesignerCategory("code")]
	public class paramListType
	{
		private string nameField;

		private string valueField;
		public string name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.nameField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.nameField = value; }
		}
		public string value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.valueField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.valueField = value; }
		}

	}
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "2.0.50727.1432")]
	public class controlType
	{
		private string idField;

		private string typeField;

		private string implField;
		public string id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.idField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.idField = value; }
		}
		public string type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.typeField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.typeField = value; }
		}
		public string impl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.implField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.implField = value; }
		}

	}
	[XmlType(Namespace = "http://www.chinatax.gov.cn/dataspec/")]
	[XmlRoot("REQUEST", Namespace = "http://www.chinatax.gov.cn/dataspec/", IsNullable = false)]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	public class T_REQUEST
	{

		private string nSRSBHField;

		private T_REQUESTMXXX[] nSRJBXXField;

		public string NSRSBH
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.nSRSBHField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.nSRSBHField = value; }
		}

		[XmlArrayItem("MXXX", IsNullable = false)]
		public T_REQUESTMXXX[] NSRJBXX
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.nSRJBXXField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.nSRJBXXField = value; }
		}

	}

	[XmlType(AnonymousType = true, Namespace = "http://www.chinatax.gov.cn/dataspec/")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	public class T_REQUESTMXXX
	{

		private string cODEField;

		private string vALUEField;

		public string CODE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.cODEField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.cODEField = value; }
		}

		public string VALUE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.vALUEField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.vALUEField = value; }
		}
	}
	[XmlRoot("JBXXCX", Namespace = "", IsNullable = false)]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	public class T_JBXXCX
	{

		private string nSRSBHField;

		private string cXJGField;

		private string cWYYField;

		private T_JBXXCXMXXX[] mXXXSField;

		public string NSRSBH
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.nSRSBHField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.nSRSBHField = value; }
		}

		public string CXJG
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.cXJGField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.cXJGField = value; }
		}

		[XmlElement(IsNullable = true)]
		public string CWYY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.cWYYField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.cWYYField = value; }
		}

		[XmlArrayItem("MXXX", IsNullable = false)]
		public T_JBXXCXMXXX[] MXXXS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.mXXXSField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.mXXXSField = value; }
		}
	}
	[DesignerCategory("code")]
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DebuggerStepThrough]
	public class T_JBXXCXMXXX
	{

		private string cODEField;

		private string vALUEField;

		public string CODE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.cODEField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.cODEField = value; }
		}

		public string VALUE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.vALUEField; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.vALUEField = value; }
		}
	}
	public class WQCA : IDisposable
	{
		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_Login(IntPtr hDevice, string pwd);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_Logout(IntPtr hDevice);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_CloseDevice(IntPtr hDevice);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_OpenDevice(out IntPtr hDevice, string sPortName = "", string pwd = "", int nType = 1, int nIndex = 0);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_Sign(IntPtr hDevice, byte[] pHash, int nHashLen, int algid, int dwKey, [Out][In]byte[] pSign, out int nSignLen);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_SignData(IntPtr hDevice, byte[] pData, int nDataLen, int algid, int dwFlags, int dwKey, byte[] pSign, out int nSignLen);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_GetErrorMsg(int nLastErrCode, byte[] sErrMsg, int nErrMsg = 4096);

		[DllImport("decodecert.dll")]
		private static extern int GetCertInfo(int vCertBits, byte[] vCertData, int nCertDataLen, out int nInfoResultData, out int nInfoResultDataLen, byte[] vInfoResultData);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_ClientHello(IntPtr hDevice, int dwFlags, byte[] pbCert, out int cbCert);

		[DllImport("Cryp_Api.dll")]
		private static extern int Crypt_ReadCert(IntPtr hDevice, int flag, byte[] pbCert, out int cbCert);

		private IntPtr hUSBKEY;

		private int hresult;
		private int LastErr;
		private byte[] LastErrMsg;

		public const int CRYPT_ALGID_SHA1 = 544;

		public const int CRYPT_ALGID_SHA1_RSA_PKCS = 6;

		public const int CRYPT_ALGID_GB_ECC = 16;

		public const int CRYPT_ALGID_GB_SM3 = 33;

		public const int CRYPT_ALGID_GB_ECDSA_SHA1 = 18;

		public const int CRYPT_ALGID_GB_ECDSA_SM3 = 23;

		public const int AT_KEYEXCHANGE = 1;

		public const int AT_SIGNATURE = 2;

		public const int PUBKEY_ISSUER_SERIALNUMBER = 16;

		public const int PUBKEY_CERTIFICATE = 32;

		public const int PUBKEY_RSA_PKCS1 = 48;

		public const int PUBKEY_RSA_MODULUS = 64;

		public const int SIGN_INCLUDE_DATA = 1;

		public const int SIGN_INCLUDE_CERT = 2;

		public const int SIGN_EXCLUDE_SIGN = 4;

		public const int SIGN_INCLUDE_ATTR = 8;

		public const int SIGN_HASHED_DATA = 16;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WQCA()
		{
			LastErrMsg = new byte[4096];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Login(string pwd)
		{
			hresult = Crypt_Login(hUSBKEY, pwd);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenDevice()
		{
			hresult = Crypt_OpenDevice(out hUSBKEY);
		}

		/// <summary>
		/// 签名algid:(ubyte)摘要算法,默认值为CRYPT_ALGID_SHA1_RSA_PKCS:RSA 对SHA1 进行的签名算法
		/// OID:sha-1OBJECT_IDENTIFIER ::={iso(1) identified-organization(3) Thawte(212) Utility (51) authentication (1) 2} CRYPT_ALGID_GB_SM3: GID的HASH算法之SM3算法 CRYPT_ALGID_GB_ECDSA_SM3: SM2 数字签名中数字签名生成算法                     
		/// key: 密钥类型, AT_KEYEXCHANGE(1) 交换密钥； AT_SIGNATURE(2) 签名密钥；
		/// SIGN_EXCLUDE_SIGN(4) 签名结果中不包含原文（detached signature）。不指定该参数，是enveloped-signature
		/// <para>SHA1RSA签名</para>    
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] Sign(byte[] data, int algid = 6, int key = 2)
		{
			int nSignLen = 0;
			byte[] sign_data = new byte[4096];
			byte[] hash = ComputeSha1(data);
			hresult = Crypt_Sign(hUSBKEY, hash, 20, algid, key, sign_data, out nSignLen);
			return sign_data.Take(nSignLen).ToArray();
		}
		/// <summary>
		/// Crypt_Sign && algid:(ubyte)摘要算法 
		/// <para>SIGN_HASHED_DATA(16) 使用缺省算法（SHA－1）对数据进行摘要后的HASH 值</para>
		/// <para>SIGN_INCLUDE_CERT(2) 签名结果中包含签名证书 </para>   
		/// <para>SIGN_INCLUDE_ATTR(8) 签名结果中包含签名者认证属性</para>   
		/// <para>SIGN_INCLUDE_DATA(1) 签名结果中包含数据原文（signedData）。不指定该参数，是enveloped-signature</para>   
		/// <para>SIGN_EXCLUDE_SIGN(4) 签名结果中不包含原文（detached signature）。不指定该参数，是enveloped-signature</para>
		/// <para>SHA1RSA签名</para>          
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] SignData(byte[] data, int algid = 6, int flag = 0)
		{
			int nSignLen = 0;
			byte[] sign_data = new byte[4096];
			hresult = Crypt_SignData(hUSBKEY, data, data.Length, algid, flag, 2, sign_data, out nSignLen);
			return sign_data.Take(nSignLen).ToArray();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] ReadCert(int type)
		{
			var outByte = new byte[4096];
			hresult = Crypt_ReadCert(hUSBKEY, type, outByte, out var cbCert);
			return outByte.Take(cbCert).ToArray();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] GetCertInfo(byte[] CertInfo, int InfoNum)
		{
			byte[] vInfoResultData = new byte[512];
			hresult = GetCertInfo(InfoNum, CertInfo, CertInfo.Length, out var _, out var InfoResultDataLen, vInfoResultData);
			return vInfoResultData.Take(InfoResultDataLen).ToArray();
		}
		//流程1 使用Bouncycastle的API进行Hash;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] ComputeSha1(byte[] data)
		{
			Sha1Digest sha1 = new Sha1Digest();
			sha1.Reset();
			if (data != null)
			{
				sha1.BlockUpdate(data, 0, data.Length);
			}
			byte[] result = new byte[20];
			sha1.DoFinal(result, 0);
			return result;
		}
		/// <summary>
		/// Client_Hello返回客户端标识，用于生成NSR_ID
		/// </summary>
		/// <param name="dwFlags">
		/// 0：返回SM2签名公钥，用于标识SM2用户生成NSR_ID
		/// 1：返回RSA签名公钥证书，用于标识RSA用户生成NSR_ID
		/// 2：返回SM2加密公钥，备用
		/// 3：返回RSA加密公钥证书，备用
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] ClientHello(int dwFlags=1)
		{
			var pbCert = new byte[4096];
			hresult = Crypt_ClientHello(hUSBKEY, dwFlags, pbCert, out var cbCert);
			return pbCert.Take(cbCert).ToArray();
		}
		/// <summary>
		/// 获取设备最后操作的错误信息，该函数可在程序中适时调用。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ErrorMsg()
		{
			LastErr = Crypt_GetErrorMsg(hresult, LastErrMsg);
			return ToGBKString(LastErrMsg);
		}
		//注销设备
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Crypt_Logout(hUSBKEY);
			Crypt_CloseDevice(hUSBKEY);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string To16String(byte[] data)
		{
			string hex = "";
			foreach (byte c in data)
				hex += c.ToString("x2");
			return hex;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToGBKString(byte[] data)
		{
			string gbks = null;
			int len = data.Length;
			while (len > 0)
			{
				char c;
				if ((data[--len] == 0) && (gbks == null))
				{
					gbks = Encoding.GetEncoding(936).GetString(data);
				}
				int gbk = (data[len] & 0xFF);
				if (gbk > 127 && len > 0)
				{
					// A byte above 127 ends a double-byte GBK character whose first byte is before it.
					c = Encoding.GetEncoding(936).GetChars(new byte[] { data[len - 1], (byte)gbk })[0];
					len--;
				}
				else c = (char)gbk;

				// The decoded text holds fewer chars than the buffer has bytes, so each char is
				// looked for in it rather than at its byte position.
				if ((c == 0x3000) || ((gbks != null) && (gbks.IndexOf(c) < 0)))
				{
					return "";
				}
			}
			if (gbks == null) return "";
			else return gbks.Substring(0, gbks.IndexOf('\0'));
		}
	}
}
