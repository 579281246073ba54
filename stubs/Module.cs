// Stand-in for the native module's runtime entry points that the wrappers call. The native engine
// is gone and no native object exists, so starting and stopping do nothing and the release calls
// free nothing.
public unsafe class Module
{
	public static void __crt_dll_initialize() {}
	public static void __crt_dll_terminate() {}

	public static void* vq(void* native, int flags) { return null; }
	public static void* vs(void* native, int flags) { return null; }
	public static void* vu(void* native, int flags) { return null; }
	public static void* vz(void* native, int flags) { return null; }
	public static void* we(void* native, int flags) { return null; }
	public static void* wo(void* native, int flags) { return null; }
	public static void* wm(void* native, int flags) { return null; }
}
