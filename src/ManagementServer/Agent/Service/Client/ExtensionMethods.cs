using System;

namespace ManagementServer.Agent.Service.Client
{
    public static class ExtensionMethods
	{
		#region Methods (4) 
	
		// Public Methods (4) 

		/// <summary>
		/// Converts the value to a hexadecimal string.
		/// </summary>		
		public static string ToHexString(this Int64 value)
		{
			return value.ToString("x"); 
		}

		/// <summary>
		/// Converts a hexadecimal string to a long value.
		/// </summary>		
		public static Int64 HexToLong(this string hexString)
		{
			return Convert.ToInt64(hexString, 16); 
		}

		public static string ToStringWithoutCurlyBracesAndHyphens(this Guid guid)
		{
			return guid.ToString("N");
		}

		public static string ToStringWithoutCurlyBraces(this Guid guid)
		{
			return guid.ToString("D");
		}

		#endregion Methods 
	}
}
