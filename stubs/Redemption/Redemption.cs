// Stands in for Redemption, the COM library that sends Outlook items without Outlook's security
// prompt, and its loader class. Only the members the e-mail action's Outlook engine calls are
// declared. The library can't be loaded here (no COM), so creating an item fails as when the DLL
// is missing.
using System;

namespace Redemption
{
	public static class RedemptionLoader
	{
		public static string DllLocation32Bit { get; set; }
		public static string DllLocation64Bit { get; set; }

		public static SafeMailItem new_SafeMailItem()
		{
			throw new DllNotFoundException("Redemption can't be loaded: " + (Environment.Is64BitProcess ? DllLocation64Bit : DllLocation32Bit));
		}
	}

	public interface SafeMailItem
	{
		object Item { get; set; }
		void Send();
	}
}
