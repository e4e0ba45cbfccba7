using System;

namespace Core.Payment
{
	/// <summary>
	/// Which socket commands the payment service uses and how it reads the package list:
	/// PPL = package list, VPP = verify purchase receipt, OTL = open transaction list,
	/// FTA = finish transaction. Requests and their answers share the command number.
	/// </summary>
	public class NetworkSettings
	{
		public NetworkSettings()
		{
			PPL = 1012;
			VPP = 1013;
			OTL = 1014;
			FTA = 1015;
		}

		public int PPL { get; private set; }

		public int VPP { get; private set; }

		public int OTL { get; private set; }

		public int FTA { get; private set; }

		public string PPLPackageName { get; private set; }

		public Type PPLParserType { get; private set; }

		public void SetPPL(int command) { PPL = command; }

		public void SetVPP(int command) { VPP = command; }

		public void SetOTL(int command) { OTL = command; }

		public void SetFTA(int command) { FTA = command; }

		public void SetPPLPackageName(string packageName)
		{
			PPLPackageName = packageName;
		}

		public void SetPPLParserType<T>() where T : IPplParser, new()
		{
			PPLParserType = typeof(T);
		}

		public IPplParser CreateParser()
		{
			return PPLParserType == null ? null : (IPplParser)Activator.CreateInstance(PPLParserType);
		}
	}
}
