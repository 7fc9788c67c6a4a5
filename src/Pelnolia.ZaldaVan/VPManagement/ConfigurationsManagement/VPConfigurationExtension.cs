/*
 * Extension methods that search XML elements and configuration node trees by name and read
 * attribute values as strings. Each search is a lazy, depth-first, pre-order walk. A missing tree,
 * node or attribute gives an empty sequence or an empty string rather than an error. The
 * manager-level helpers run a name search, take the first match, and read one attribute from it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
#pragma warning disable 1591
    [ComVisible(false)]
    public static class VPConfigurationExtension
    {
        /// <summary>
        /// Yields only descendants of root whose local name (namespace ignored) matches, never root
        /// itself. For a parent P with child A holding child B, it checks A, then B, and then the
        /// next sibling of A.
        /// </summary>
        public static IEnumerable<XElement> GetNodesByName(this XElement root, string nodeName)
        {
            if (root != null)
            {
                foreach (var node in root.Elements())
                {
                    if (node.Name.LocalName == nodeName)
                    {
                        yield return node;
                    }

                    foreach (var subNode in node.GetNodesByName(nodeName))
                    {
                        yield return subNode;
                    }
                }
            }
        }

        public static string GetAttributByName(this XElement node, string attribut)
        {
            // When the attribute is absent, this returns an empty string, so a caller cannot tell
            // a missing attribute from an empty one.
            var attribute = node.Attributes(attribut).FirstOrDefault();
            if (attribute != null)
            {
                return attribute.Value;
            }

            return string.Empty;
        }

        public static IEnumerable<IVPConfigurationNode> GetNodesByName(this IVPConfiguration configuration, string nodeName)
        {
            if (configuration != null)
            {
                // Searches each top-level node in Content in order, and each search includes that
                // node itself.
                foreach (var node in configuration.Content.SelectMany(configurationNode => configurationNode.GetNodesByName(nodeName)))
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Unlike the XElement overload, the starting node is included. The loop tests each child
        /// and then recurses into the child's own children, so every node in the tree is checked
        /// exactly once and no match is yielded twice.
        /// </summary>
        public static IEnumerable<IVPConfigurationNode> GetNodesByName(this IVPConfigurationNode configurationNode, string nodeName)
        {
            if (configurationNode != null)
            {
                if (configurationNode.Name == nodeName)
                {
                    yield return configurationNode;
                }

                foreach (var node in configurationNode.Nodes)
                {
                    if (node.Name == nodeName)
                    {
                        yield return node;
                    }

                    foreach (var subNode in node.Nodes.SelectMany(subNode => subNode.GetNodesByName(nodeName)))
                    {
                        yield return subNode;
                    }
                }
            }
        }

        public static IEnumerable<IVPConfigurationNode> GetNodesByName(this IVPConfigurationNode configurationNode, string nodeName, string exceptNode)
        {
            // A node named exceptNode is pruned along with its whole subtree, even when it is the
            // starting node. For example, with nodeName "Icon" and exceptNode "Skin", an Icon that
            // sits under Skin is never yielded.
            if (configurationNode != null && configurationNode.Name != exceptNode)
            {
                if (configurationNode.Name == nodeName)
                {
                    yield return configurationNode;
                }

                foreach (var node in configurationNode.Nodes)
                {
                    if (node.Name == exceptNode)
                    {
                        continue;
                    }

                    if (node.Name == nodeName)
                    {
                        yield return node;
                    }

                    // The recursion passes exceptNode along, so the pruning applies at every
                    // depth.
                    foreach (var subNode in node.Nodes.SelectMany(subNode => subNode.GetNodesByName(nodeName, exceptNode)))
                    {
                        yield return subNode;
                    }
                }
            }
        }

        public static string GetAttributByName(this IVPConfigurationNode configurationNode, string attribut)
        {
            if (configurationNode != null && configurationNode.Attributes.ContainsKey(attribut))
            {
                // The stored value is converted with ToString, whatever its type.
                return configurationNode.Attributes[attribut].ToString();
            }

            return string.Empty;
        }

        public static string GetAttributByName(this IVPConfigurationManager configurationManager, string nodeElement, string attribut)
        {
            if (configurationManager != null)
            {
                // Takes the first match in pre-order, so a node nearer the top of the first
                // content tree wins over deeper or later ones.
                var node = configurationManager.FrameworkConfiguration.GetNodesByName(nodeElement).FirstOrDefault();
                    if (node != null)
                    {
                        return node.GetAttributByName(attribut);
                    }
                }
            return string.Empty;
        }

        public static string GetApplicationIcon(this IVPConfigurationManager configurationManager, string attribut)
        {
            if (configurationManager != null)
            {
                // Reads the Icon node from the singleton binding manager's configuration. The
                // manager passed in is only checked for null.
                var node = VPBindingManager.Instance.ConfigurationManager.FrameworkConfiguration.GetNodesByName("Icon").FirstOrDefault();
                if (node != null)
                {
                    return node.GetAttributByName(attribut);
                }
            }
            // The default path is returned only when the manager is null or no Icon node exists.
            // An Icon node that lacks the attribute yields an empty string instead.
            return "/Pelnolia.ZaldaVan.VPGui;component/Images/PelnoliaSuiteLogo16";
        }
    }
#pragma warning restore 1591
}
