/*
 * Interface-module component that adds rack-management commands to the bus component it extends.
 * The Commands list is filtered by item group: IM360 loses the delete-rack command and IM361 loses
 * the standard delete command. CommandCanExecute sends cut, copy, delete, add-rack and delete-rack
 * to private checks that inspect the owning device's racks and components. CommandExecuted adds a
 * rack by inserting an IM361 catalog template, or deletes a rack by removing this component from
 * the device. Every check returns false, and every action does nothing, when the owner is not a
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponentIm : VPBusComponent
    {
        #region Constants

        /// <summary>
        /// These values are matched against command parameters in Commands and against routed
        /// command names in the switches below.
        /// </summary>
        public const string ADD_RACK_COMMAND_PARAMETER = "addNewRack";
        public const string DELETE_RACK_COMMAND_PARAMETER = "deleteRack";

        /// <summary>
        /// IM_361_ORDERNUMBER is the catalog template used for every rack added here.
        /// </summary>
        public const string IM_360_ORDERNUMBER = "6ES7 360-3AA01-0AA0";
        public const string IM_361_ORDERNUMBER = "6ES7 361-3CA01-0AA0";

        #endregion Constants

        #region Creator / Factory

        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPVComponentImCreator());
        }

        /// <summary>
        ///     Creatorclass of member
        /// </summary>
        private class VPVComponentImCreator : VPComponentFactoryCreator
        {
            /// <summary>
            /// Builds an instance for any component data with base type componentIM. It returns
            /// null for everything else, including null data.
            /// </summary>
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }

                if (data.ItemClass.Value == "component" &&
                    data.ItemBaseType.Value == "componentIM")
                {
                    return new VPComponentIm(owner, data, ownerProject);
                }

                return null;
            }
        }

        #endregion Creator / Factory

        #region Construction

        /// <summary>
        ///     Creates a component and reads xml data
        /// </summary>
        protected VPComponentIm(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {
        }

        #endregion Construction

        #region Memebers

        public override VPCommands Commands
        {
            get
            {
                // Starts from the base command list and removes at most one matching command per
                // item group.
                VPCommands localCommands = base.Commands;

                // Remove Delete RackCommand IM 360
                if (ItemData.ItemGroup.Value == "IM360")
                {
                    VPCommand deleteComponentCommand = localCommands.FirstOrDefault(c => c.Parameter == DELETE_RACK_COMMAND_PARAMETER);
                    if (deleteComponentCommand != null)
                    {
                        localCommands.Remove(deleteComponentCommand);
                    }
                }

                // Remove Standard DeleteCommand IM 361
                if (ItemData.ItemGroup.Value == "IM361")
                {
                    VPCommand deleteComponentCommand = localCommands.FirstOrDefault(c => c.Parameter == DELETE_COMPONENT_COMMAND_PARAMETER);
                    if (deleteComponentCommand != null)
                    {
                        localCommands.Remove(deleteComponentCommand);
                    }
                }
                return localCommands;
            }
        }

        /// <summary>
        /// CanExecute is set to true first, so commands that are not RoutedUICommand stay enabled.
        /// Cut and copy share the delete check, and unknown names fall through to the base class.
        /// </summary>
        public override void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            e.CanExecute = true;
            if (e.Command is RoutedUICommand)
            {
                var routedUiCommand = e.Command as RoutedUICommand;
                switch (routedUiCommand.Name)
                {
                    case CUT_COMPONENT_COMMAND_PARAMETER:
                    case COPY_COMPONENT_COMMAND_PARAMETER:
                    case DELETE_COMPONENT_COMMAND_PARAMETER:
                        e.CanExecute = CheckDeleteComponentCommand();
                        break;

                    case ADD_RACK_COMMAND_PARAMETER:
                        e.CanExecute = CheckAddRackCommand();
                        break;

                    case DELETE_RACK_COMMAND_PARAMETER:
                        e.CanExecute = CheckDeleteRackCommand();
                        break;

                    default:
                        base.CommandCanExecute(sender, e);
                        break;
                }
            }
        }

        /// <summary>
        /// Only the two rack commands are handled here. Other routed commands go to the base class,
        /// and commands that are not RoutedUICommand are ignored.
        /// </summary>
        public override void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.Command is RoutedUICommand)
            {
                var routedUiCommand = e.Command as RoutedUICommand;
                switch (routedUiCommand.Name)
                {
                    case ADD_RACK_COMMAND_PARAMETER:
                        ExecuteAddRackCommand();
                        break;

                    case DELETE_RACK_COMMAND_PARAMETER:
                        ExecuteDeleteRackCommand();
                        break;

                    default:
                        base.CommandExecuted(sender, e);
                        break;
                }
            }
        }

        /// <summary>
        ///     Check delete command
        /// </summary>
        private bool CheckDeleteComponentCommand()
        {
            var vpDevice = ItemOwner as VPDevice;
            if (vpDevice == null)
            {
                return false;
            }

            // Only an IM in rack 0 can be deleted; for example, an IM in rack 1 always gets false.
            if (RackNumber > 0)
            {
                return false;
            }

            // Deleting the im is not allowed if a rack exists after the current rack.
            var localPlaceholder = vpDevice.HardwareStructur.ComponentRacks.FirstOrDefault(rack => rack.RackNumber > RackNumber);
            // Racks numbered 100 or above do not block deletion. A following rack below 100, such
            // as rack 1 behind rack 0, does.
            if (localPlaceholder != null && localPlaceholder.RackNumber < 100)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Check add rack command
        /// </summary>
        private bool CheckAddRackCommand()
        {
            var vpDevice = ItemOwner as VPDevice;
            if (vpDevice == null)
            {
                return false;
            }

            // Max 4 virtual racks(IM 360 + 3 IM 361)
            if (vpDevice.HardwareStructur.ComponentRacks.Count(rack => rack.Type == VPComponentRackType.VBUS_STRUCTUR) == 4)
            {
                // Reached when four VBUS_STRUCTUR racks already exist, for example racks 0 to 3,
                // so no further rack is offered.
                return false;
            }

            IEnumerable<VPBusComponent> vpBusComponent = vpDevice.Components.OfType<VPBusComponent>();
            // Any non-virtual bus component beyond slot 11 blocks a new rack. Virtual components
            // are ignored.
            vpBusComponent = vpBusComponent.Where(c => c.SlotNumber > 11 && !c.IsVirtuellComponent);
            if (vpBusComponent.Any())
            {
                return false;
            }

            // After current rack, no rack is allowed with number less than 100.
            var localPlaceholder = vpDevice.HardwareStructur.ComponentRacks.FirstOrDefault(rack => rack.RackNumber > RackNumber);
            // Same rule as the delete check: only a following rack numbered below 100 blocks the
            // action.
            if (localPlaceholder != null && localPlaceholder.RackNumber < 100)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Check delete rack command
        /// </summary>
        private bool CheckDeleteRackCommand()
        {
            var vpDevice = ItemOwner as VPDevice;
            if (vpDevice == null)
            {
                return false;
            }

            VPComponentRack localPlaceholder = vpDevice.HardwareStructur.ComponentRacks.FirstOrDefault(rack => rack.RackNumber == RackNumber);
            if (localPlaceholder != null)
            {
                // A rack with one occupied item passes. Two or more occupied items block deleting
                // the rack.
                if (localPlaceholder.Items.Count(cit => cit.Component != null) > 1)
                {
                    return false;
                }
            }

            localPlaceholder = vpDevice.HardwareStructur.ComponentRacks.FirstOrDefault(rack => rack.RackNumber > RackNumber);
            // A following rack numbered below 100 blocks deletion. Higher-numbered racks, 100 and
            // above, are not considered.
            if (localPlaceholder != null && localPlaceholder.RackNumber < 100)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Execute add rack command
        /// </summary>
        private void ExecuteAddRackCommand()
        {
            var vpDevice = ItemOwner as VPDevice;
            if (vpDevice == null)
            {
                return;
            }

            // Get component
            IVPItemDataObject itemDataObject = VPBindingManager.Instance.CatalogManager.GetComponentTemplateByOrder(IM_361_ORDERNUMBER, "SYSTEM300");
            // Nothing is added when the catalog has no template for the order number. Otherwise
            // the count of VBUS_STRUCTUR racks becomes the new rack number. For example, with
            // racks 0 and 1 present, the IM361 goes into rack 2, slot 3.
            if (itemDataObject != null)
            {
                // Calculate new rack number
                int newRackNumber = vpDevice.HardwareStructur.ComponentRacks.Count(rack => rack.Type == VPComponentRackType.VBUS_STRUCTUR);

                // Finaly add module
                vpDevice.AddComponent(itemDataObject, 3, newRackNumber, true);
            }
        }

        /// <summary>
        ///     Execute delete rack command
        /// </summary>
        private void ExecuteDeleteRackCommand()
        {
            var vpDevice = ItemOwner as VPDevice;
            if (vpDevice == null)
            {
                return;
            }

            // The rack is deleted by removing this IM component from its owning device.
            vpDevice.RemoveComponent(this, true, true);
        }

        #endregion Memebers
    }
}
