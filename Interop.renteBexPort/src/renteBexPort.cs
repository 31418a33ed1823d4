namespace Interop.renteBexPort {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	/// <summary>
	/// Interface <c>Interop.renteBexPort.IAddonItem</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("6180D822-8FB0-4D69-BDD0-BE5696DF37DD")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IAddonItem {

		/// <summary>
		/// Method <c>GetName</c>
		/// <p>IAddonItem Method GetName</p>
		/// </summary>


        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetName();

		/// <summary>
		/// Method <c>GetExtensionCount</c>
		/// <p>IAddonItem Method GetExtensionCount</p>
		/// </summary>

		[DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetExtensionCount();

		/// <summary>
		/// Method <c>GetExtensionName</c>
		/// <p>IAddonItem Method GetExtensionName</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetExtensionName([In] short index);

		/// <summary>
		/// Method <c>GetInputExtension</c>
		/// <p>IAddonItem Method GetInputExtension</p>
		/// </summary>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetInputExtension();

		/// <summary>
		/// Method <c>GetOutputExtension</c>
		/// <p>IAddonItem Method GetOutputExtension</p>
		/// </summary>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetOutputExtension();

		/// <summary>
		/// Method <c>GetPropertyCount</c>
		/// <p>IAddonItem Method GetPropertyCount</p>
		/// </summary>

		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetPropertyCount();

		/// <summary>
		/// Method <c>GetPropertyName</c>
		/// <p>IAddonItem Method GetPropertyName</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetPropertyName([In] short index);

		/// <summary>
		/// Method <c>GetPropertyValue</c>
		/// <p>IAddonItem Method GetPropertyValue</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		/// <param name="printerName">string in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        string GetPropertyValue([In] short index, 
            [In, MarshalAs(UnmanagedType.BStr)] string printerName);

		/// <summary>
		/// Method <c>SetPropertyValue</c>
		/// <p>IAddonItem Method SetPropertyValue</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		/// <param name="value">string in parameter</param>

		/// <param name="printerName">string in parameter</param>

		[DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void SetPropertyValue(
            [In] short index, 
		    [In, MarshalAs(UnmanagedType.BStr)] string value, 
            [In, MarshalAs(UnmanagedType.BStr)] string printerName);

		/// <summary>
		/// Method <c>SetExtensionIndex</c>
		/// <p>IAddonItem Method SetExtensionIndex</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		[DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void SetExtensionIndex([In] short index);

		/// <summary>
		/// Method <c>SaveXmlString</c>
		/// <p>IAddonItem Method SaveXmlString</p>
		/// </summary>

		/// <param name="printerName">string in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string SaveXmlString([In, MarshalAs(UnmanagedType.BStr)] string printerName);

		/// <summary>
		/// Method <c>LoadXmlString</c>
		/// <p>IAddonItem Method LoadXmlString</p>
		/// </summary>

		/// <param name="printerName">string in parameter</param>

		/// <param name="xmlString">string in parameter</param>

		[DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void LoadXmlString([In, MarshalAs(UnmanagedType.BStr)] string printerName, 
            [In, MarshalAs(UnmanagedType.BStr)] string xmlString);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IAddonsManager</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("E607B0CA-8C0B-4793-A83F-4F087723B774")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IAddonsManager {

		/// <summary>
		/// Method <c>GetAddonCount</c>
		/// <p>IAddonsManager Method GetAddonCount</p>
		/// </summary>

		[DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetAddonCount();

		/// <summary>
		/// Method <c>GetAddon</c>
		/// <p>IAddonsManager Method GetAddon</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		AddonItem GetAddon([In] short index);

		/// <summary>
		/// Method <c>IsPDFOptimizerAvailable</c>
		/// <p>IAddonsManager Method IsPDFOptimizerAvailable</p>
		/// </summary>

		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short IsPDFOptimizerAvailable();
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IBmpPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("82A34D9D-0656-439B-9888-CD0D28CF114E")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IBmpPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IBmpPage Method ReadSettings</p>
		/// </summary>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IBmpPage Method WriteSettings</p>
		/// </summary>
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IBmpPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IChainsManager</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("24C0CA75-D14E-41E0-82E3-521CF6BF0CCD")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IChainsManager {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IChainsManager Method ReadSettings</p>
		/// </summary>
		[DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IChainsManager Method WriteSettings</p>
		/// </summary>
		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>GetPluginsCount</c>
		/// <p>IChainsManager Method GetPluginsCount</p>
		/// </summary>

		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetPluginsCount();

		/// <summary>
		/// Method <c>GetPluginName</c>
		/// <p>IChainsManager Method GetPluginName</p>
		/// </summary>

		/// <param name="pluginIndex">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetPluginName([In] short pluginIndex);

		/// <summary>
		/// Method <c>GetChainsCount</c>
		/// <p>IChainsManager Method GetChainsCount</p>
		/// </summary>

		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetChainsCount();

		/// <summary>
		/// Method <c>GetChainDescription</c>
		/// <p>IChainsManager Method GetChainDescription</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetChainDescription([In, MarshalAs(UnmanagedType.BStr)] string chainName);

		/// <summary>
		/// Method <c>GetChainName</c>
		/// <p>IChainsManager Method GetChainName</p>
		/// </summary>

		/// <param name="chainIndex">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetChainName([In] short chainIndex);

		/// <summary>
		/// Method <c>GetChainPluginsCount</c>
		/// <p>IChainsManager Method GetChainPluginsCount</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		[DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetChainPluginsCount([In, MarshalAs(UnmanagedType.BStr)] string chainName);

		/// <summary>
		/// Method <c>GetChainPluginName</c>
		/// <p>IChainsManager Method GetChainPluginName</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="pluginIndex">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        string GetChainPluginName([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In] short pluginIndex);

		/// <summary>
		/// Method <c>RenameChain</c>
		/// <p>IChainsManager Method RenameChain</p>
		/// </summary>

		/// <param name="oldName">string in parameter</param>

		/// <param name="newName">string in parameter</param>

		[DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void RenameChain([In, MarshalAs(UnmanagedType.BStr)] string oldName, 
            [In, MarshalAs(UnmanagedType.BStr)] string newName);

		/// <summary>
		/// Method <c>SetChainDescription</c>
		/// <p>IChainsManager Method SetChainDescription</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="chainDescription">string in parameter</param>

		[DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void SetChainDescription([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In, MarshalAs(UnmanagedType.BStr)] string chainDescription);

		/// <summary>
		/// Method <c>RemoveChainPlugin</c>
		/// <p>IChainsManager Method RemoveChainPlugin</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="pluginName">string in parameter</param>

		[DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void RemoveChainPlugin(
            [In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In, MarshalAs(UnmanagedType.BStr)] string pluginName);

		/// <summary>
		/// Method <c>AppendChainPlugin</c>
		/// <p>IChainsManager Method AppendChainPlugin</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="pluginName">string in parameter</param>

		[DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void AppendChainPlugin([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In, MarshalAs(UnmanagedType.BStr)] string pluginName);

		/// <summary>
		/// Method <c>SetChainPluginPosition</c>
		/// <p>IChainsManager Method SetChainPluginPosition</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="pluginName">string in parameter</param>

		/// <param name="pluginPosition">short in parameter</param>

		[DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void SetChainPluginPosition([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In, MarshalAs(UnmanagedType.BStr)] string pluginName, 
            [In] short pluginPosition);

		/// <summary>
		/// Method <c>CreateChain</c>
		/// <p>IChainsManager Method CreateChain</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="chainDescription">string in parameter</param>

		[DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void CreateChain([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In, MarshalAs(UnmanagedType.BStr)] string chainDescription);

		/// <summary>
		/// Method <c>DeleteChain</c>
		/// <p>IChainsManager Method DeleteChain</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		[DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void DeleteChain([In, MarshalAs(UnmanagedType.BStr)] string chainName);

		/// <summary>
		/// Method <c>DeleteAllChains</c>
		/// <p>IChainsManager Method DeleteAllChains</p>
		/// </summary>
		[DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void DeleteAllChains();

		/// <summary>
		/// Method <c>SetChainDeleteDocumentAfterProcessing</c>
		/// <p>IChainsManager Method SetChainDeleteDocumentAfterProcessing</p>
		/// </summary>

		/// <param name="chainName">string in parameter</param>

		/// <param name="deleteDocument">short in parameter</param>

		[DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        short SetChainDeleteDocumentAfterProcessing([In, MarshalAs(UnmanagedType.BStr)] string chainName, 
            [In] short deleteDocument);

		/// <summary>
		/// Method <c>SetAskForPluginsChain</c>
		/// <p>IChainsManager Method SetAskForPluginsChain</p>
		/// </summary>

		/// <param name="askChain">short in parameter</param>

		[DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void SetAskForPluginsChain([In] short askChain);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IDestinationPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("C3E49D52-64DD-42C2-BA6C-9817B706DA7F")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IDestinationPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IDestinationPage Method ReadSettings</p>
		/// </summary>
		[DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IDestinationPage Method WriteSettings</p>
		/// </summary>
		[DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IDestinationPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IDocumentPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("9A8393CD-F167-4747-B0FF-94DF7EF80344")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IDocumentPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IDocumentPage Method ReadSettings</p>
		/// </summary>
		[DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IDocumentPage Method WriteSettings</p>
		/// </summary>
		[DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>SetGhostscriptPaths</c>
		/// <p>IDocumentPage Method SetGhostscriptPaths</p>
		/// </summary>

		/// <param name="dllPath">string in parameter</param>

		/// <param name="libPath">string in parameter</param>
		[DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void SetGhostscriptPaths([In, MarshalAs(UnmanagedType.BStr)] string dllPath, 
            [In, MarshalAs(UnmanagedType.BStr)] string libPath);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IEpsPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("57A82BC1-B733-4200-BA2E-2A984C0987C1")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IEpsPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IEpsPage Method ReadSettings</p>
		/// </summary>
		[DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IEpsPage Method WriteSettings</p>
		/// </summary>
		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IEpsPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IJpgPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("52BB27C9-941A-4270-BFDA-6E74C0FA37CA")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IJpgPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IJpgPage Method ReadSettings</p>
		/// </summary>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IJpgPage Method WriteSettings</p>
		/// </summary>
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IJpgPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.ILayoutPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("109AECAD-FEC3-46B1-B9B7-A4D13CA529FD")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface ILayoutPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>ILayoutPage Method ReadSettings</p>
		/// </summary>
		[DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>ILayoutPage Method WriteSettings</p>
		/// </summary>
		[DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>GetPaperSizeCount</c>
		/// <p>ILayoutPage Method GetPaperSizeCount</p>
		/// </summary>

		[DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetPaperSizeCount();

		/// <summary>
		/// Method <c>GetPaperSizeParams</c>
		/// <p>ILayoutPage Method GetPaperSizeParams</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		/// <param name="sizeName">string in parameter</param>

		/// <param name="paperWidth">double in parameter</param>

		/// <param name="paperHeigth">double in parameter</param>

		/// <param name="sizeUnit">string in parameter</param>

		[DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        bool GetPaperSizeParams(
            [In] short index, 
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sizeName, 
            [In, Out] ref double paperWidth, 
            [In, Out] ref double paperHeigth, 
            [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sizeUnit);

		/// <summary>
		/// Method <c>GetPaperSizeIndex</c>
		/// <p>ILayoutPage Method GetPaperSizeIndex</p>
		/// </summary>

		/// <param name="sizeName">string in parameter</param>

		[DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetPaperSizeIndex([In, MarshalAs(UnmanagedType.BStr)] string sizeName);

		/// <summary>
		/// Method <c>DeletePaperSize</c>
		/// <p>ILayoutPage Method DeletePaperSize</p>
		/// </summary>

		/// <param name="index">short in parameter</param>

		[DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		bool DeletePaperSize([In] short index);

		/// <summary>
		/// Method <c>AppendPaperSize</c>
		/// <p>ILayoutPage Method AppendPaperSize</p>
		/// </summary>

		/// <param name="sizeName">string in parameter</param>

		/// <param name="paperWidth">double in parameter</param>

		/// <param name="paperHeight">double in parameter</param>

		/// <param name="sizeUnit">string in parameter</param>

		[DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        bool AppendPaperSize([In, MarshalAs(UnmanagedType.BStr)] string sizeName, 
            [In] double paperWidth, 
            [In] double paperHeight,
            [In, MarshalAs(UnmanagedType.BStr)] string sizeUnit);

		/// <summary>
		/// Method <c>ApplyEsf</c>
		/// <p>ILayoutPage Method ApplyEsf</p>
		/// </summary>

		/// <param name="printerName">string in parameter</param>

		/// <param name="esfPath">string in parameter</param>

		[DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void ApplyEsf([In, MarshalAs(UnmanagedType.BStr)] string printerName, 
            [In, MarshalAs(UnmanagedType.BStr)] string esfPath);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IPclPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("BD53DE6B-B5EF-47F9-9AB8-DC16221CC5B3")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IPclPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IPclPage Method ReadSettings</p>
		/// </summary>
		[DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IPclPage Method WriteSettings</p>
		/// </summary>
		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IPclPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IPcxPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("2C67EBAA-5CFE-4558-B190-8467FC6A572A")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IPcxPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IPcxPage Method ReadSettings</p>
		/// </summary>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IPcxPage Method WriteSettings</p>
		/// </summary>
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IPcxPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IPdfPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("247262AF-8308-4211-B72B-409882CAB2AB")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IPdfPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IPdfPage Method ReadSettings</p>
		/// </summary>
		[DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IPdfPage Method WriteSettings</p>
		/// </summary>
		[DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IPdfPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IPluginsPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("0400F01B-4546-463E-A98B-4C62E899A171")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IPluginsPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IPluginsPage Method ReadSettings</p>
		/// </summary>
		[DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IPluginsPage Method WriteSettings</p>
		/// </summary>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IPluginsPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);

		/// <summary>
		/// Method <c>GetChainsCount</c>
		/// <p>IPluginsPage Method GetChainsCount</p>
		/// </summary>

		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		short GetChainsCount();

		/// <summary>
		/// Method <c>GetChainName</c>
		/// <p>IPluginsPage Method GetChainName</p>
		/// </summary>

		/// <param name="chainIndex">short in parameter</param>

        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		string GetChainName([In] short chainIndex);
	}

	/// <summary>
	/// Interface <c>Interop.renteBexPort.IPngPage</c>
	/// </summary>
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("318128D4-EC8D-42BB-8CA2-3D7FF212FA4A")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface IPngPage {

		/// <summary>
		/// Method <c>ReadSettings</c>
		/// <p>IPngPage Method ReadSettings</p>
		/// </summary>
		[DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void ReadSettings();

		/// <summary>
		/// Method <c>WriteSettings</c>
		/// <p>IPngPage Method WriteSettings</p>
		/// </summary>
		[DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettings();

		/// <summary>
		/// Method <c>WriteSettingsEx</c>
		/// <p>IPngPage Method WriteSettingsEx</p>
		/// </summary>

		/// <param name="jobID">int in parameter</param>
		[DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		void WriteSettingsEx([In] int jobID);
	}
}
