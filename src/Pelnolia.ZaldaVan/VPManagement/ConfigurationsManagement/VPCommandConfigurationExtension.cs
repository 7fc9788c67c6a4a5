/*
 * Finds configuration nodes that describe command interfaces and matches them to items. Each
 * search walks a node tree depth first, yielding a node before its descendants, and the overloads
 * differ only in which nodes they keep. The item lookup chains the steps: it reads the
 * command-interface configuration, keeps the "item" nodes whose attributes match the item, then
 * returns the "Interface" nodes beneath them. All searches are lazy iterators, so the checks run
 * only when enumeration starts.
 */
using Pelnolia.ZaldaVan.VPObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Constants;
namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
  [ComVisible(false)]
  public static class VPCommandConfigurationExtension
  {
    /// <summary>
    /// The "class" attribute is required and must match exactly. "type", "category" and "group" act
    /// as wildcards when their value is empty; otherwise they must equal the item's value. For
    /// example, a node with class "Valve" and empty type, category and group matches every item
    /// whose class is "Valve".
    /// </summary>
    private static bool IsEqualItemCommandAttribute(IVPItem source, IVPConfigurationNode cmdConfig)
    {
      if (!cmdConfig.Attributes.ContainsKey("class"))
        return false;
      if (source.ItemData.ItemClass.Value != cmdConfig.Attributes["class"].ToString())
        return false;
      if (!string.IsNullOrEmpty(cmdConfig.Attributes["type"].ToString()) && source.ItemData.ItemType.Value != cmdConfig.Attributes["type"].ToString())
        return false;
      if (!string.IsNullOrEmpty(cmdConfig.Attributes["category"].ToString()) && source.ItemData.ItemCategory.Value != cmdConfig.Attributes["category"].ToString())
        return false;
      return string.IsNullOrEmpty(cmdConfig.Attributes["group"].ToString()) || source.ItemData.ItemGroup.Value == cmdConfig.Attributes["group"].ToString();
    }

    /// <summary>
    /// A node named "Interface" matches when no command is requested, when it has no "cmd"
    /// attribute, or when its "cmd" equals the requested command. The last test is a double
    /// negation that means equality.
    /// </summary>
    private static bool IsInterfaceNode(IVPConfigurationNode cmdConfig, string cmd)
    {
      if (cmdConfig.Name != "Interface")
        return false;
      return string.IsNullOrEmpty(cmd) || !cmdConfig.Attributes.ContainsKey("cmd") || !(cmdConfig.Attributes["cmd"].ToString() != cmd);
    }

    public static IEnumerable<IVPConfigurationNode> GetApplicationInterfaces(this IVPConfiguration configuration)
    {
      if (configuration == null)
        yield break;
      foreach (IVPConfigurationNode configurationNode in configuration.Content.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (configurationNode => configurationNode.GetApplicationInterfaces())))
        yield return configurationNode;
    }

    /// <summary>
    /// The node and its direct children are tested here, and the recursive call handles the
    /// grandchildren, so each descendant is tested once, in pre-order.
    /// </summary>
    public static IEnumerable<IVPConfigurationNode> GetApplicationInterfaces(this IVPConfigurationNode configurationNode)
    {
      if (configurationNode == null)
        yield break;
      if (configurationNode.Name == "Interface")
        yield return configurationNode;
      foreach (IVPConfigurationNode childNode in configurationNode.Nodes)
      {
        if (childNode.Name == "Interface")
          yield return childNode;
        foreach (IVPConfigurationNode subNode in childNode.Nodes.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (subNode => subNode.GetApplicationInterfaces())))
          yield return subNode;
      }
    }

    /// <summary>
    /// Same walk as the overload without a command, but each "Interface" node must also pass the
    /// command test, and the command is passed down through the recursion.
    /// </summary>
    public static IEnumerable<IVPConfigurationNode> GetApplicationInterfaces(this IVPConfigurationNode configurationNode, string cmd)
    {
      if (configurationNode == null)
        yield break;
      if (VPCommandConfigurationExtension.IsInterfaceNode(configurationNode, cmd))
        yield return configurationNode;
      foreach (IVPConfigurationNode childNode in configurationNode.Nodes)
      {
        if (VPCommandConfigurationExtension.IsInterfaceNode(childNode, cmd))
          yield return childNode;
        foreach (IVPConfigurationNode subNode in childNode.Nodes.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (subNode => subNode.GetApplicationInterfaces(cmd))))
          yield return subNode;
      }
    }

    public static IEnumerable<IVPConfigurationNode> GetApplicationInterfaceByItem(this IVPItem item, string cmd = null)
    {
      // The configuration is read before the null checks, so the binding manager is reached even
      // when item is null.
      IVPConfiguration configuration = VPBindingManager.Instance.ConfigurationManager[SVPConfigurationConstants.CommandInterfacesId];
      if (item == null || configuration == null)
        yield break;
      // Every "item" node is a candidate, and the attribute comparison below picks the ones that
      // belong to this item.
      foreach (IVPConfigurationNode configurationNode in configuration.Content.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (configurationNode => configurationNode.GetApplicationInterfaceByItem(item))))
      {
        if (VPCommandConfigurationExtension.IsEqualItemCommandAttribute(item, configurationNode))
        {
          // The search covers the matching node's whole subtree, including nested "item" nodes, so
          // an interface can be returned once for each matching ancestor.
          foreach (IVPConfigurationNode applicationInterface in configurationNode.GetApplicationInterfaces(cmd))
            yield return applicationInterface;
        }
      }
    }

    /// <summary>
    /// Collects "item" nodes anywhere in the tree, in pre-order, without looking at their
    /// attributes.
    /// </summary>
    public static IEnumerable<IVPConfigurationNode> GetApplicationInterfaceByItem(this IVPConfigurationNode configurationNode, IVPItem item)
    {
      if (configurationNode == null)
        yield break;
      if (configurationNode.Name == "item")
        yield return configurationNode;
      foreach (IVPConfigurationNode childNode in configurationNode.Nodes)
      {
        if (childNode.Name == "item")
          yield return childNode;
        foreach (IVPConfigurationNode subNode in childNode.Nodes.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (subNode => subNode.GetApplicationInterfaceByItem(item))))
          yield return subNode;
      }
    }

    /// <summary>
    /// Keeps only "item" nodes that have a "class" attribute, which the item matching requires.
    /// </summary>
    public static IEnumerable<IVPConfigurationNode> GetCommandGroups(this IVPConfigurationNode configurationNode)
    {
      if (configurationNode == null)
        yield break;
      if (configurationNode.Name == "item" && configurationNode.Attributes.ContainsKey("class"))
        yield return configurationNode;
      foreach (IVPConfigurationNode childNode in configurationNode.Nodes)
      {
        if (childNode.Name == "item" && childNode.Attributes.ContainsKey("class"))
          yield return childNode;
        foreach (IVPConfigurationNode subNode in childNode.Nodes.SelectMany<IVPConfigurationNode, IVPConfigurationNode>((Func<IVPConfigurationNode, IEnumerable<IVPConfigurationNode>>) (subNode => subNode.GetCommandGroups())))
          yield return subNode;
      }
    }
  }
}
