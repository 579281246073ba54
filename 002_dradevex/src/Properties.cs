namespace dradevex { 
    using System;

    public class Properties : IDisposable
    {
        public unsafe CProperties* mNative;

public bool mFree;
public unsafe Properties(CProperties* native) {
mNative=native;
mFree = false;
}
                
        public virtual unsafe void Dispose()
        {
// Native memory is released only when this wrapper owns it; the constructor sets mFree false, so
// borrowed pointers are left alone.
if (mFree){
CProperties*		m			= this.mNative;
void*		null_value	= (m != null) ? 	Module.wm(m, 1)		: null;
// Clearing the pointer makes a second Dispose call skip the native release.
this.mNative		= null;
}
        }

    }
}
