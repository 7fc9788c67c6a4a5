/*
 * Recalculates power module range info for the items in the first component rack, then stores each
 * item's result on that item, looked up by its slot number.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
	using System.Runtime.InteropServices;
	using System.Linq;

	/// <summary>Extension methods to provide functions for IVPSlioPowerModuleHandler</summary>
	
	[ComVisible(false)]
	public static class IVPSlioPowerModuleHandlerExtensions
	{
		/// <summary>Update the Range Info</summary>
		public static void UpdatePowerModuleRangeInfo(this IVPSlioPowerModuleHandler device)
		{
			var items = device.HardwareStructur.ComponentRacks.First().Items;
			// Runs before the loop, because the loop reads the results of this calculation.
			device.PowerModuleRangeCalculator.Calculate(items);

			foreach (var i in items)
			{
				i.SlioPowerModuleRangeInfo = device.PowerModuleRangeCalculator.GetRangeInfo(i.SlotNumber);
			}
		}
	}
}
