using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Erzeugt die Kommandos eines Objekts aus den Kommando-Schnittstellen der Konfiguration
    /// (<see cref="VPCommandConfigurationExtension"/>): je Knoten "Interface" unter dem Knoten "item",
    /// dessen Attribute class/type/category/group zum Objekt passen, ein <see cref="VPCommand"/>.
    /// </summary>
    [ComVisible(false)]
    public class VPCommandFactory : IVPCommandFactory
    {
        #region Attribute names of an "Interface" node

        /// <summary>Name des Kommandos und seines RoutedUICommand.</summary>
        public const string CommandAttribute = "cmd";

        /// <summary>Kennung des Kommandos (für Rahmen-Kommandos ein <see cref="EZaldaVanCommandIdentifier"/>).</summary>
        public const string IdentifierAttribute = "id";

        /// <summary>Text-Id der Beschriftung.</summary>
        public const string CaptionIdAttribute = "captionId";

        /// <summary>Beschriftung, wenn die Text-Id keinen Text hat.</summary>
        public const string CaptionAttribute = "caption";

        /// <summary>Parameter des Kommandos.</summary>
        public const string ParameterAttribute = "parameter";

        /// <summary>Bildquelle (Pack-URI).</summary>
        public const string IconAttribute = "icon";

        /// <summary>Tastenkürzel, z.B. "F6" oder "Ctrl+S".</summary>
        public const string KeyAttribute = "key";

        /// <summary>"false" blendet das Kommando im Menü aus.</summary>
        public const string VisibleAttribute = "visible";

        /// <summary>"true": Hauptkommando (Doppelklick).</summary>
        public const string MainAttribute = "main";

        /// <summary>"true": Kommando im Projektbaum.</summary>
        public const string TreeAttribute = "tree";

        /// <summary>"true": Schnellkommando der Hauptleiste.</summary>
        public const string MainQuickAttribute = "mainQuick";

        /// <summary>"true": Schnellkommando (Werkzeugkasten).</summary>
        public const string QuickAttribute = "quick";

        /// <summary>"true": Kommando der Projekt-Werkzeugleiste.</summary>
        public const string ProjectToolbarAttribute = "projectToolbar";

        /// <summary>"true": Kommando der Katalog-Werkzeugleiste.</summary>
        public const string CatalogToolbarAttribute = "catalogToolbar";

        #endregion

        #region IVPCommandFactory

        /// <summary>
        /// Erzeugt die Kommandos des Objekts aus seinen Kommando-Schnittstellen der Konfiguration.
        /// </summary>
        /// <param name="item">Das Objekt, dem die Kommandos gehören.</param>
        /// <returns>Die Kommandos; leer, wenn die Konfiguration keine Schnittstelle für das Objekt hat.</returns>
        public VPCommands GenerateCommands(IVPItem item)
        {
            return CreateCommands(item.GetApplicationInterfaceByItem(), item);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Erzeugt je Kommando-Schnittstelle ein Kommando für das Geschäftsobjekt.
        /// </summary>
        public VPCommands CreateCommands(IEnumerable<IVPConfigurationNode> interfaceNodes, object businessObject)
        {
            var commands = new VPCommands();
            foreach (var interfaceNode in interfaceNodes)
            {
                commands.Add(CreateCommand(interfaceNode, businessObject));
            }
            return commands;
        }

        /// <summary>
        /// Erzeugt eine Kommandogruppe aus einem Knoten "item" der Konfiguration: Kennung, Beschriftung
        /// und Tag (Attribut type) aus dem Knoten, die Kommandos aus seinen Kommando-Schnittstellen.
        /// </summary>
        public VPCommandGroup CreateCommandGroup(IVPConfigurationNode groupNode, object businessObject)
        {
            var group = new VPCommandGroup
            {
                Identifier = ReadInt(groupNode, IdentifierAttribute),
                CaptionId = ReadInt(groupNode, CaptionIdAttribute),
                Tag = groupNode.GetAttributByName("type"),
            };
            group.Caption = ZaldaVanLanguageManager.Instance.GetText(group.CaptionId, groupNode.GetAttributByName(CaptionAttribute));
            foreach (var command in CreateCommands(groupNode.GetApplicationInterfaces(), businessObject))
            {
                group.Commands.Add(command);
            }
            return group;
        }

        /// <summary>
        /// Erzeugt das Kommando einer Kommando-Schnittstelle mit seinem RoutedUICommand.
        /// </summary>
        public VPCommand CreateCommand(IVPConfigurationNode interfaceNode, object businessObject)
        {
            var name = interfaceNode.GetAttributByName(CommandAttribute);
            var command = new VPCommand
            {
                Name = name,
                Identifier = ReadInt(interfaceNode, IdentifierAttribute),
                CaptionId = ReadInt(interfaceNode, CaptionIdAttribute),
                Parameter = interfaceNode.GetAttributByName(ParameterAttribute),
                IsVisible = interfaceNode.GetAttributByName(VisibleAttribute) != "false",
                IsMainCommand = ReadBool(interfaceNode, MainAttribute),
                IsMainQuickCommand = ReadBool(interfaceNode, MainQuickAttribute),
                IsQuickCommand = ReadBool(interfaceNode, QuickAttribute),
                IsProjectToolbarCommand = ReadBool(interfaceNode, ProjectToolbarAttribute),
                IsCatalogToolbarCommand = ReadBool(interfaceNode, CatalogToolbarAttribute),
                BusinessObject = businessObject,
            };
            command.Caption = ZaldaVanLanguageManager.Instance.GetText(command.CaptionId, interfaceNode.GetAttributByName(CaptionAttribute));

            var gestures = new InputGestureCollection();
            var key = interfaceNode.GetAttributByName(KeyAttribute);
            if (!string.IsNullOrEmpty(key))
            {
                gestures.Add((KeyGesture)new KeyGestureConverter().ConvertFromInvariantString(key));
            }
            command.ModelCommand = new RoutedUICommand(command.Caption, name, typeof(VPCommandFactory), gestures);

            command.ItemUI.ImageSource = interfaceNode.GetAttributByName(IconAttribute);
            if (ReadBool(interfaceNode, TreeAttribute))
            {
                command.ItemUI.IsItemTree = true;
                command.ItemUI.ItemTree.TreeCaption = command.Caption;
            }
            return command;
        }

        private static int ReadInt(IVPConfigurationNode node, string attribute)
        {
            var value = node.GetAttributByName(attribute);
            return string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
        }

        private static bool ReadBool(IVPConfigurationNode node, string attribute)
        {
            return string.Equals(node.GetAttributByName(attribute), "true", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
