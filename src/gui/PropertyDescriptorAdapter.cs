/*
 * Bridges music property descriptors to System.ComponentModel.PropertyDescriptor. Every property
 * is reported as a writable string. Reads go straight to the stored object, while writes go
 * through the command stack as CCmdSetProperty so they can be undone. The combo variant swaps in a
 * converter offering a fixed list when the descriptor's validator supplies a non-empty list of
 * allowed values.
 */
using dradevex.music;
using System;
using System.ComponentModel;
using System.Collections;

namespace dradevex.gui
{
	public class PropertyDescriptorAdapterBase : System.ComponentModel.PropertyDescriptor
	{
		public dradevex.music.Object	           mObject	= null;
		public dradevex.music.PropertyDescriptor  mPropDesc   = null;

		public PropertyDescriptorAdapterBase(dradevex.music.Object obj, dradevex.music.PropertyDescriptor desc) : 
		base(desc.getName(), null)
		{
			mObject    = obj;
			mPropDesc  = desc;
		}

		public override Type ComponentType
		{
			get 
			{
				// Reports the adapter's own type as the component type.
				return this.GetType();
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override Type PropertyType
		{
			get 
			{
				return typeof(string);
			}
		}

		public override string Description
		{
			get
			{
				return mPropDesc.getDescription();
			}
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override object GetValue(object component)
		{
			// The component argument is ignored; the value comes from the stored object.
			return mObject.getProperty(mPropDesc.getId(), false);
		}

		public override void SetValue(object component, object value)
		{
			// The value is cast to string, so a non-string value throws InvalidCastException.
			CGuiCommandStack.me().execute(new CCmdSetProperty(mObject, mPropDesc, (string) value));
		}

		public override void ResetValue(object component)
		{
			Console.WriteLine("ResetValue\n");
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

	public class MultiValueStringConverter : StringConverter
	{
		private ArrayList mValues = null;

		public MultiValueStringConverter(ArrayList values)
		{
			mValues = values;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
 
		public override bool  GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive values limit editing to the listed entries only.
			return true;
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(mValues);
		}
	}

	public class PropertyDescriptorAdapterCombo : PropertyDescriptorAdapterBase
	{
		private TypeConverter mConverter = null;

		public PropertyDescriptorAdapterCombo(dradevex.music.Object obj, dradevex.music.PropertyDescriptor desc) : 
		base(obj, desc)
		{
			// The inherited converter stays in use when there is no validator or its list is null
			// or empty.
			mConverter = base.Converter;

			PropertyValidator validator = desc.getValidator();
			if (validator != null)
			{
				ArrayList values = validator.getAllowedValues();
				if (values != null && values.Count > 0)
					mConverter = new MultiValueStringConverter(validator.getAllowedValues());
			}
		}

		public override TypeConverter Converter
		{
			get 
			{
				return mConverter;
			}
		}
	}
}
