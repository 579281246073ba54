// Stand-in for the native module's runtime entry points that the wrappers call. The native engine
// is gone and no native object exists, so starting and stopping do nothing and the release calls
// free nothing.
public unsafe class Module
{
	public static void __crt_dll_initialize() {}
	public static void __crt_dll_terminate() {}

	public static void* deletePropertyValidator(void* native, int flags) { return null; }
	public static void* deletePropertyDescriptor(void* native, int flags) { return null; }
	public static void* deletePropertyDescriptorCollection(void* native, int flags) { return null; }
	public static void* deletePatternCollection(void* native, int flags) { return null; }
	public static void* deleteInstrumentCollection(void* native, int flags) { return null; }
	public static void* deleteProgressDlg(void* native, int flags) { return null; }
	public static void* deleteProperties(void* native, int flags) { return null; }
}
