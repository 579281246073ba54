using System;
using System.Collections;

namespace dradevex.music
{
	/// <summary>
	/// Lists the strings a property may take; the property grid offers them as a drop-down.
	/// </summary>
	public partial class PropertyValidator
	{
		private ArrayList mAllowedValues = new ArrayList();

		public PropertyValidator(string[] allowed_values)
		{
			mAllowedValues.AddRange(allowed_values);
		}

		public ArrayList getAllowedValues()
		{
			return mAllowedValues;
		}
	}

	public partial class PropertyDescriptor
	{
		private int               mId;
		private string            mName;
		private string            mDescription;
		private PropertyValidator mValidator;

		public PropertyDescriptor(int id, string name, string description, PropertyValidator validator)
		{
			mId          = id;
			mName        = name;
			mDescription = description;
			mValidator   = validator;
		}

		public int getId() { return mId; }
		public string getName() { return mName; }
		public string getDescription() { return mDescription; }
		/// <summary>
		/// Null when the property takes any text.
		/// </summary>
		public PropertyValidator getValidator() { return mValidator; }
	}

	public partial class PropertyDescriptorCollection
	{
		private ArrayList mDescriptors = new ArrayList();

		public PropertyDescriptorCollection()
		{
		}

		public int getDescriptorCount()
		{
			return mDescriptors.Count;
		}

		public PropertyDescriptor getDescriptor(int idx)
		{
			return (PropertyDescriptor)mDescriptors[idx];
		}

		/// <summary>
		/// Names match ignoring case, since title templates ask for them in lower case; null when
		/// there is no such property.
		/// </summary>
		public PropertyDescriptor findPropertyDescriptor(string name)
		{
			foreach (PropertyDescriptor desc in mDescriptors)
			{
				if (string.Compare(desc.getName(), name, true) == 0)
					return desc;
			}
			return null;
		}

		internal void add(PropertyDescriptor desc)
		{
			mDescriptors.Add(desc);
		}
	}

	/// <summary>
	/// Base of every engine object: a unique id and a list of properties whose values are strings.
	/// </summary>
	public partial class Object
	{
		private static int                   mLastId       = 0;
		private int                          mId           = System.Threading.Interlocked.Increment(ref mLastId);
		private PropertyDescriptorCollection mPropertyList = new PropertyDescriptorCollection();
		private Hashtable                    mValues       = new Hashtable();

		public Object()
		{
		}

		public virtual unsafe void Dispose()
		{
			if (mFree){
				this.mNative = null;
			}
		}

		public int getId()
		{
			return mId;
		}

		/// <summary>
		/// The "name" property; an object without one, like an instrument voice, goes by the name it
		/// refers to.
		/// </summary>
		public virtual string getName()
		{
			string name = getPropertyS("name");
			return (name != null) ? name : getPropertyS("refname");
		}

		/// <summary>
		/// The first of objects with that name, null when there is none.
		/// </summary>
		internal static Object findByName(ArrayList objects, string name)
		{
			foreach (Object obj in objects)
			{
				if (obj.getName() == name)
					return obj;
			}
			return null;
		}

		internal PropertyDescriptor addProperty(string name, string description, string value, params string[] allowed_values)
		{
			PropertyValidator validator = (allowed_values.Length > 0) ? new PropertyValidator(allowed_values) : null;
			PropertyDescriptor desc = new PropertyDescriptor(mPropertyList.getDescriptorCount(), name, description, validator);
			mPropertyList.add(desc);
			mValues[desc.getId()] = value;
			return desc;
		}

		public PropertyDescriptorCollection getPropertyList()
		{
			return mPropertyList;
		}

		public string getProperty(int id, bool formatted)
		{
			return (string)mValues[id];
		}

		public void setProperty(int id, string value)
		{
			mValues[id] = value;
		}

		/// <summary>
		/// Null when the object has no property of that name.
		/// </summary>
		public string getPropertyS(string name)
		{
			PropertyDescriptor desc = mPropertyList.findPropertyDescriptor(name);
			return (desc != null) ? getProperty(desc.getId(), false) : null;
		}

		public void setPropertyS(string name, string value)
		{
			setProperty(mPropertyList.findPropertyDescriptor(name).getId(), value);
		}
	}
}
