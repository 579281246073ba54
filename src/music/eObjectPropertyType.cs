/*
 * Property value kinds, numbered explicitly from eInteger 0 up to eString 4.
 */
namespace dradevex.music { 
    public enum eObjectPropertyType {
        eString = 4,		
        eInstrument = 3,
        eBoolean = 2,
        eDecimal = 1,
        eInteger = 0
    };
}
