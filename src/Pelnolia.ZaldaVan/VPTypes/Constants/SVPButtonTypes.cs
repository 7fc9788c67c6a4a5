/*
 * Button flags, one bit each, so they combine with OR: OK | CANCEL is 0x3. BeginOfUserDefined sets
 * the top four bits, above every built-in flag.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.Constants {
[ComVisible(false)]
public struct SVPButtonTypes {
	public const uint OK = 0x00000001;
	public const uint CANCEL = 0x00000002;
	public const uint NO = 0x00000004;
	public const uint YES = 0x00000008;
	public const uint LOGIN = 0x00000010;
	public const uint PREVIOUS = 0x00000020;
	public const uint NEXT = 0x00000040;
	public const uint DONE = 0x00000080;
	public const uint HELP = 0x00000100;
	public const uint BeginOfUserDefined = 0xF0000000;
}
}
