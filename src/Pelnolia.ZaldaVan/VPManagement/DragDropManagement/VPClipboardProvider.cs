using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Zwischenablage für Projekt-Elemente: hält die kopierten Datenobjekte als XML
    /// (<see cref="VPDataObjectXmlSerializer"/>) und liest sie beim Einfügen als neue Datenobjekte
    /// (<see cref="VPDataObjectXmlReader"/>) zurück.
    /// </summary>
    [ComVisible(false)]
    public class VPClipboardProvider : IVPClipboardProvider
    {
        #region Variables

        private readonly object _sync = new object();
        private XElement _copiedItem;
        private XElement _copiedComponents;

        #endregion

        #region IVPClipboardProvider

        /// <summary>
        /// Kopiert das Datenobjekt des Elements mit seinen Unterobjekten; Konfigurationen, für die der Filter
        /// falsch liefert, bleiben weg.
        /// </summary>
        public void Copy(IVPItem item, Func<string, bool> configurationFilter)
        {
            var copy = Serialize(item.ItemData, configurationFilter);
            lock (_sync)
                _copiedItem = copy;
        }

        /// <summary>
        /// Kopiert die Komponenten mit ihrem Katalogfilter und Feldbustyp.
        /// </summary>
        public void Copy(VPComponentCopyPasteWrapper components, Func<string, bool> configurationFilter)
        {
            var copy = ((XDocument)components.Serialize(data => Serialize(data, configurationFilter))).Root;
            lock (_sync)
                _copiedComponents = copy;
        }

        /// <summary>
        /// Fügt das kopierte Element als neues Gerät in das Projekt ein.
        /// </summary>
        public void Paste(IVPProject project)
        {
            XElement copy;
            lock (_sync)
                copy = _copiedItem;
            if (copy == null || project == null)
                return;

            var data = VPDataObjectXmlReader.Instance.CreateDataObjectFromXml(new XElement(copy));
            if (data == null)
            {
                if (VPDataObjectXmlReader.Instance.LastError != null)
                    VPDialogProviderFactory.ShowSystemErrorDialog(VPDataObjectXmlReader.Instance.LastError);
                return;
            }
            if (project.AddItem(data) != null)
                project.UpdateUserInterface();
        }

        /// <summary>
        /// Die kopierten Komponenten; ihre Datenobjekte werden bei jedem Aufzählen neu gelesen. Null, wenn
        /// keine Komponenten kopiert sind.
        /// </summary>
        public VPComponentCopyPasteWrapper GetCopyPasteWrapper()
        {
            XElement copy;
            lock (_sync)
                copy = _copiedComponents;
            if (copy == null)
                return null;
            return VPComponentCopyPasteWrapper.Deserialize(copy,
                node => VPDataObjectXmlReader.Instance.CreateDataObjectFromXml(new XElement((XElement)node)));
        }

        #endregion

        #region Methods

        private static XElement Serialize(IVPItemDataObject data, Func<string, bool> configurationFilter)
        {
            using (var serializer = new VPDataObjectXmlSerializer(string.Empty))
                return serializer.SerializeDataObjectStructureToXml(data, configurationFilter).Root;
        }

        #endregion
    }
}
