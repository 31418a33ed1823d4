namespace Interop.renteBexPort {

	using System.Runtime.InteropServices;

	/// <summary>
	/// Interface <c>Interop.renteBexPort.AddonItem</c>, the coclass interface of IAddonItem
	/// that IAddonsManager.GetAddon returns.
	/// </summary>
	[Guid("6180D822-8FB0-4D69-BDD0-BE5696DF37DD")]
	[ComImport]
public interface AddonItem : IAddonItem {
	}
}
