/*
 * Presents a music object to System.ComponentModel consumers by implementing
 * ICustomTypeDescriptor. The constructor takes a snapshot of the object's property list and wraps
 * each entry in a combo descriptor adapter, so properties added later appear only in a new
 * adapter. Every member except the property ones delegates to TypeDescriptor with noCustomTypeDesc
 * set, which keeps those lookups from calling back into this class. ObjectTitlePair_t simply pairs
 * an object with a title string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using dradevex.music;

namespace dradevex.gui
{
	internal class Object2ObjectAdapter : ICustomTypeDescriptor
	{
		private dradevex.music.Object                               mObj        = null;
		private System.ComponentModel.PropertyDescriptorCollection mProperties = null;

		public Object2ObjectAdapter(dradevex.music.Object obj)
		{
			mObj = obj;

			// A null array yields an empty collection, which the loop then fills with Add.
			mProperties = new System.ComponentModel.PropertyDescriptorCollection(null);
			dradevex.music.PropertyDescriptorCollection properties = obj.getPropertyList();
			int count = properties.getDescriptorCount();
			for (int i = 0; i < count; i++)
			{
				dradevex.music.PropertyDescriptor propDesc = properties.getDescriptor(i);
				mProperties.Add(create(obj, propDesc));
			}
		}

		private static System.ComponentModel.PropertyDescriptor create(dradevex.music.Object obj, dradevex.music.PropertyDescriptor desc)
		{
			return new PropertyDescriptorAdapterCombo(obj, desc);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public System.ComponentModel.PropertyDescriptorCollection GetProperties()
		{
			return mProperties;
		}

		public System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored; the same collection is returned.
			return mProperties;
		}


		public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
		{
			// The adapter is reported as owner, but the descriptor adapters ignore the component
			// argument and use the object they stored.
			return this;
		}
	}

	public class ObjectTitlePair_t
	{
		public ObjectTitlePair_t(dradevex.music.Object obj, string title) { mObj = obj; mTitle = title; }

		public dradevex.music.Object mObj;
		public string mTitle;
	}
}
