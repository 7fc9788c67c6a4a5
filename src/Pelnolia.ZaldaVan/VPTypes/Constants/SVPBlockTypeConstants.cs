/*
 * Byte codes for block types, kept as constants on a struct with no instance fields; UNKNOWN is
 * zero and MAX_CONSTANT_VALUE is 0xFF, the largest byte.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.Constants {
[ComVisible(false)]
public struct SVPBlockTypeConstants {
	public const byte UNKNOWN = 0x00;
	public const byte OB = 0x08;
	public const byte DB = 0x0A;
	public const byte SDB = 0x0B;
	public const byte FC = 0x0C;
	public const byte SFC = 0x0D;
	public const byte FB = 0x0E;
	public const byte SFB = 0x0F;
	public const byte UDT = 0xAA;
	public const byte DI = 0xFE;
	public const byte MAX_CONSTANT_VALUE = 0xFF;
}
}
