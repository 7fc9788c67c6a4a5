using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;

namespace Pelnolia.ZaldaVan.VPManagement.Logicanalyzer
{
    /// <summary>
    /// Interface für die Signale des Logikanalysators
    /// </summary>
    [ComVisible(false)]
    public interface IVPLogicAnalyzerVariableProcessing
    {
        #region public methods

        /// <summary>
        /// Fügt neue Variablen in die interne Signalliste des Logikanalysators ein
        /// </summary>
        /// <typeparam name="TVar"></typeparam>
        /// <param name="copyList"></param>
        void AddVariables<TVar>(List<TVar> copyList);

        /// <summary>
        /// Entfernt Variablen aus der internen Signalliste des Logikanalysators.
        /// </summary>
        /// <typeparam name="TVar"></typeparam>
        /// <param name="removeList"></param>
        void RemoveVariables<TVar>(List<TVar> removeList);

        /// <summary>
        /// Liest den XMl-Datenstrom und deserialisiert diesen in die interne Variablenliste des Logik-Analysators.
        /// </summary>
        /// <param name="cpuDevice"></param>
        /// <param name="signalItemCollectionXml"></param>
        void GetCollectionFromXml(IVPCpuDevice cpuDevice, XElement signalItemCollectionXml);

        /// <summary>
        /// Liest die interne Variablen- und Signallisten des Logik-Analysators aus und serialisiert diese in einem XML-Datenstrom.
        /// </summary>
        /// <param name="cpuDevice"></param>
        /// <returns></returns>
        XElement GetXmlFromSignalItemCollection(IVPCpuDevice cpuDevice);
        #endregion
                       
    }
}
