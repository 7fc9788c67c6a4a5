using System;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Welche Tabelle (Zeilenklasse) zu einem Datenkontext und zu einer Zeilen-Schnittstelle gehört.
    /// Die Inhaltskontexte bilden Familien, die sich eine Tabelle teilen und beim Lesen gemeinsam gefunden werden:
    /// Items (Lösung, Projekt, Dokumente) und Elemente in element, Geräte und Komponenten in component, Gerätevorlagen in template.
    /// </summary>
    internal static class VPDataTables
    {
        #region Member

        private static readonly EVPDataSourceBaseContext[][] Families =
        {
            new[] { EVPDataSourceBaseContext.Item, EVPDataSourceBaseContext.ItemSolution, EVPDataSourceBaseContext.ItemProject, EVPDataSourceBaseContext.ParentItem },
            new[] { EVPDataSourceBaseContext.ElementGroup, EVPDataSourceBaseContext.Element, EVPDataSourceBaseContext.ElementTemplate },
            new[] { EVPDataSourceBaseContext.Modul, EVPDataSourceBaseContext.DeviceTemplate },
            new[] { EVPDataSourceBaseContext.Component, EVPDataSourceBaseContext.ComponentTemplate, EVPDataSourceBaseContext.TemplateItem },
            new[] { EVPDataSourceBaseContext.Template },
        };

        private static readonly Type[] FamilyRows = { typeof(VPDataElement), typeof(VPDataElement), typeof(VPDataComponent), typeof(VPDataComponent), typeof(VPDataTemplate) };

        /// <summary>
        /// Das Element der XML-Daten (VPDataObjectXmlSerializer) je Familie.
        /// </summary>
        private static readonly string[] FamilyClasses = { "item", "element", "device", "component", "device" };

        private static readonly Dictionary<Type, Type> Rows = new Dictionary<Type, Type>
        {
            { typeof(IVPDataTemplateItem), typeof(VPDataTemplateItem) },
            { typeof(IVPDataParameter), typeof(VPDataParameter) },
            { typeof(IVPDataParameterItem), typeof(VPDataParameterItem) },
            { typeof(IVPDataAttribut), typeof(VPDataAttribut) },
            { typeof(IVPTableDescription), typeof(VPTableDescription) },
            { typeof(IVPTableUserMgmUser), typeof(VPTableUserMgmUser) },
            { typeof(IVPTableUserMgmPassword), typeof(VPTableUserMgmPassword) },
            { typeof(IVPTableUserMgmProfile), typeof(VPTableUserMgmProfile) },
            { typeof(IVPTableUserMgmSecurityRole), typeof(VPTableUserMgmSecurityRole) },
            { typeof(IVPTableUserMgmRight), typeof(VPTableUserMgmRight) },
            { typeof(IVPTableUserMgmProfile2Right), typeof(VPTableUserMgmProfile2Right) },
            { typeof(IVPTableUserMgmRole2Right), typeof(VPTableUserMgmRole2Right) },
            { typeof(IVPTableLockList), typeof(VPTableLockList) },
            { typeof(IVPDataResultInfo), typeof(VPDataUpdateInfo) },
            { typeof(IVPDataUpdateInfo), typeof(VPDataUpdateInfo) },
        };

        #endregion

        #region Methods

        /// <summary>
        /// Die Zeilenklasse der Inhaltstabelle des Kontexts; null für Kontexte ohne Inhaltstabelle.
        /// </summary>
        public static Type ContentRow(EVPDataSourceBaseContext context)
        {
            var family = FamilyIndex(context);
            return family < 0 ? null : FamilyRows[family];
        }

        /// <summary>
        /// Die Kontexte, deren Zeilen ein Lesen im Kontext findet.
        /// </summary>
        public static int[] Family(EVPDataSourceBaseContext context)
        {
            var family = FamilyIndex(context);
            return family < 0 ? new[] { (int)context } : Families[family].Select(member => (int)member).ToArray();
        }

        /// <summary>
        /// Der Typ, den die Items der Lösungs- und Projektkontexte haben; null für die übrigen Kontexte.
        /// </summary>
        public static string ItemType(EVPDataSourceBaseContext context)
        {
            switch (context)
            {
                case EVPDataSourceBaseContext.ItemSolution:
                    return "projectSolution";
                case EVPDataSourceBaseContext.ItemProject:
                    return "project";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gibt an, ob der Kontext ein Item-Kontext ist: Items hängen über die Spalte parent an ihrem Eltern-Item.
        /// </summary>
        public static bool IsItem(EVPDataSourceBaseContext context)
        {
            return FamilyIndex(context) == 0;
        }

        /// <summary>
        /// Gibt an, ob der Kontext ein Element-Kontext ist: Elemente hängen über die Spalte parent an ihrem Eltern-Element.
        /// </summary>
        public static bool IsElement(EVPDataSourceBaseContext context)
        {
            return FamilyIndex(context) == 1;
        }

        /// <summary>
        /// Das Element der XML-Daten, das ein Objekt des Kontexts beschreibt.
        /// </summary>
        public static string XmlClass(EVPDataSourceBaseContext context)
        {
            var family = FamilyIndex(context);
            return family < 0 ? null : FamilyClasses[family];
        }

        /// <summary>
        /// Der Kontext eines Elements der XML-Daten (wie VPDataObjectXmlReader ihn wählt).
        /// </summary>
        public static EVPDataSourceBaseContext XmlContext(string xmlClass)
        {
            switch (xmlClass)
            {
                case "item":
                    return EVPDataSourceBaseContext.Item;
                case "device":
                    return EVPDataSourceBaseContext.Modul;
                case "component":
                    return EVPDataSourceBaseContext.Component;
                case "element":
                    return EVPDataSourceBaseContext.Element;
                default:
                    return EVPDataSourceBaseContext.UnKnown;
            }
        }

        /// <summary>
        /// Die Zeilenklasse zur angefragten Schnittstelle; die Inhalts-Schnittstellen (IVPDataElement, IVPDataComponent …)
        /// liefern die Zeilen der Tabelle des Kontexts.
        /// </summary>
        public static Type RowType(Type requested, EVPDataSourceBaseContext context)
        {
            if (!requested.IsInterface)
                return requested;
            if (Rows.TryGetValue(requested, out var row))
                return row;

            var content = ContentRow(context);
            if (content != null && requested.IsAssignableFrom(content))
                return content;

            throw new ArgumentException($"No table holds {requested.Name} rows in the context {context}.");
        }

        private static int FamilyIndex(EVPDataSourceBaseContext context)
        {
            return Array.FindIndex(Families, family => family.Contains(context));
        }

        #endregion
    }
}
