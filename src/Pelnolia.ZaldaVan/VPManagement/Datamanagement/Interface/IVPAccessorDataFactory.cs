using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Liest, schreibt und löscht Datensätze einer Datenquelle.
    /// </summary>
    [ComVisible(false)]
    public interface IVPAccessorDataFactory : IDisposable
    {
        #region Methods

        /// <summary>
        /// Liest die Datensätze, die zu den Argumenten passen, und übergibt jeden an den Callback.
        /// </summary>
        void ReadData<TResult>(Action<TResult> callback, VPDataAccessorReadArguments arg) where TResult : IVPReadableObject;

        /// <summary>
        /// Schreibt den Datensatz und gibt ihn zurück.
        /// </summary>
        TData WriteData<TData>(TData data) where TData : IVPWriteableObject;

        /// <summary>
        /// Schreibt den Datensatz und gibt das Ergebnis zurück.
        /// </summary>
        TResult WriteData<TData, TResult>(TData data, params object[] args) where TData : IVPWriteableObject;

        /// <summary>
        /// Löscht den Datensatz.
        /// </summary>
        bool DeleteData<TData>(TData data) where TData : IVPWriteableObject;

        /// <summary>
        /// Löscht die Datensätze.
        /// </summary>
        bool DeleteData<TData>(IList<TData> data) where TData : IVPWriteableObject;

        /// <summary>
        /// Löscht den Datensatz und gibt das Ergebnis zurück.
        /// </summary>
        TResult DeleteData<TData, TResult>(TData data) where TData : IVPWriteableObject where TResult : IVPCreatableResultObject;

        #endregion
    }
}
