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

        static Properties mInstance = null;
        /// <summary>
        /// Values by "section.name"; the local strings are the section "local".
        /// </summary>
        ParameterHash mValues = new ParameterHash();

        /// <summary>
        /// Reads dradevex.properties next to the program on first use.
        /// </summary>
        public static unsafe Properties inst()
        {
            if (mInstance == null)
            {
                mInstance = new Properties(null);
                mInstance.mValues.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dradevex.properties"));
            }
            return mInstance;
        }

        /// <summary>
        /// The text shown for key; the key itself when the file has none.
        /// </summary>
        public string getLocalString(string key)
        {
            return mValues.GetString("local." + key, key);
        }

        public string getStringThrow(string section, string name)
        {
            return mValues.GetStringThrow(section + "." + name);
        }

        public void setString(string section, string name, string value)
        {
            mValues.SetString(section + "." + name, value);
        }
                
        public virtual unsafe void Dispose()
        {
// Native memory is released only when this wrapper owns it; the constructor sets mFree false, so
// borrowed pointers are left alone.
if (mFree){
if (this.mNative != null) Module.deleteProperties(this.mNative, 1);
// Clearing the pointer makes a second Dispose call skip the native release.
this.mNative		= null;
}
        }

    }
}
