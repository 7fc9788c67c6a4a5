/*
 * Holds extension helpers. One turns a property lambda into a change notice on its owner. One runs
 * an action for each item of a sequence. One tests whether two IP addresses lie in one net under a
 * mask.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.Extension
{
    [ComVisible(false)]
    public static class VPObjectExtension
    {
        #region PropertyChanged
        /// <summary>
        /// Meldet die Änderung der Eigenschaft, die der Ausdruck benennt (p => p.Name).
        /// </summary>
        public static void RaisePropertyChanged<T, P>(this T owner, Expression<Func<T, P>> property) where T : IVPObject
        {
            // A value-type property boxed in the lambda, such as p => (object)p.Count, arrives
            // wrapped in a UnaryExpression, so its operand is used. A body that is no member
            // access throws at the cast.
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            owner.OnPropertyChanged(((MemberExpression)body).Member.Name);
        }
        #endregion

        #region Sequences
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
        #endregion

        #region Network
        /// <summary>
        /// Wahr, wenn beide Adressen unter der Maske im selben Netz liegen.
        /// </summary>
        public static bool IsInSameSubnet(this IPAddress address, IPAddress other, IPAddress subnetMask)
        {
            var a = address.GetAddressBytes();
            var b = other.GetAddressBytes();
            var mask = subnetMask.GetAddressBytes();
            // Mixed families, such as 4-byte IPv4 against 16-byte IPv6, or a mask of another
            // length, count as different nets.
            if (a.Length != b.Length || a.Length != mask.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if ((a[i] & mask[i]) != (b[i] & mask[i]))
                    return false;
            }
            return true;
        }
        #endregion
    }
}
