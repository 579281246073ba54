/*
 * Single-bit property flags, so several can be combined with OR, and eNone is zero.
 */
namespace dradevex.music { 
public enum eObjectPropertyFlags {
	eReadonly	= 0x01,
	eHidden		= 0x02,
	eCombo		= 0x04,
	eNone		= 0x00
};
}
