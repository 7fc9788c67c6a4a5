/*
 * Describes one action offered on output entries, such as a context-menu command. The caller's
 * handler is wrapped in an expression tree taking a generic IVPOutputEntry. The click command
 * either raises a dynamic event, for semi-automatic actions, or runs the action directly. Tooltip
 * texts are kept for display. Dispose clears the command and the action, after which executing
 * does nothing.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    [ComVisible(false)]
    public class VPActionItem : IVPActionItem, IVPTreeItemTooltipOwner, IVPGlobalEventCacheOwner, IDisposable
    {
        #region Properties (4) 

        public EVPActionTypes ActionType
        {
            get;
            protected set;
        }

        public bool IsMainActionCommand
        {
            get;
            set;
        }

        public int Sequence
        {
            get;
            set;
        }

        public EVPActionAutomationType AutomationType
        {
            get;
            set;
        }
        #endregion Properties

        #region Constructors (1) 
        /// <summary>
        /// With a null action, Action and ContextMenuItemClickCommand stay null until a subclass
        /// calls Initialize itself.
        /// </summary>
        public VPActionItem(EVPActionTypes actionType, Func<EVPActionTypes, IVPOutputEntry, bool> action)
        {
            ActionType = actionType;
            if (action != null)
            {
                Initialize(action);
            }
        }

        /// <summary>
        /// Builds (type, context) =&gt; action(type, (T)context), so a handler typed for a narrower
        /// entry can sit behind the general IVPOutputEntry signature. If the entry passed at run
        /// time is not a T, the conversion throws InvalidCastException when the lambda is invoked.
        /// Each call replaces both Action and the click command.
        /// </summary>
        protected void Initialize<T>(Func<EVPActionTypes, T, bool> action) where T : IVPOutputEntry
        {
            
            ParameterExpression functionExpression = Expression.Parameter(typeof(EVPActionTypes), "type");
            ParameterExpression funcExpression = Expression.Parameter(typeof(IVPOutputEntry), "context");
            var bodyExpression = Expression.Invoke(Expression.Constant(action), functionExpression, Expression.Convert(funcExpression, typeof(T)));

            Action = Expression.Lambda<Func<EVPActionTypes, IVPOutputEntry, bool>>(bodyExpression, functionExpression, funcExpression);

            

            // CanExecute always returns true, so the menu item is never disabled by this command.
            ContextMenuItemClickCommand = new VPDelegateCommand(o => true,
                                                                o =>
                                                                {
                                                                    try
                                                                    {
                                                                        if (AutomationType == EVPActionAutomationType.SemiAutomatic)
                                                                        {
                                                                            // For semi-automatic actions, the item is not
                                                                            // executed here. The handler registered on
                                                                            // VPBindingManager under this fixed string key is
                                                                            // invoked, with this item as its argument.
                                                                            VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{8ED97689-5DBC-4200-B659-56C85AE89548}", new object[] { this });
                                                                        }
                                                                        else
                                                                        {
                                                                            // The command parameter is cast to T first; a
                                                                            // parameter of another type throws and ends in the
                                                                            // catch below.
                                                                            OnExecuteAction((IVPOutputEntry) (T) o);
                                                                        }
                                                                    }
                                                                    catch (Exception e)
                                                                    {
                                                                        // Errors from a click are only written to debug
                                                                        // output, not shown to the user.
                                                                        VPDebugProvider.WriteLine(e.Message);
                                                                    }
                                                                });
        }
        #endregion Constructors

        #region Methods (1)
        public virtual void OnExecuteAction(IVPOutputEntry param)
        {
            if (Action != null)
            {
                try
                {
                    // The expression is compiled on each execution. A false result shows a
                    // localized failure message, while an exception is wrapped and flushed
                    // instead.
                    if (!Action.Compile().Invoke(ActionType, param))
                    {
                        new Pelnolia.ZaldaVan.VPException.ZaldaVanException(this, "::OnExecuteAction", ZaldaVanLanguageManager.Instance.GetText(100035027, "@The action execution is failed")).ShowError();
                    }
                }
                catch (Exception e)
                {
                    new Pelnolia.ZaldaVan.VPException.ZaldaVanException(this, "::OnExecuteAction", e).Flush();
                }
            }
        }
        #endregion Methods

        #region UI Properties

        public ICommand ContextMenuItemClickCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Null when the item was built without an action or after OnDispose; OnExecuteAction then
        /// does nothing.
        /// </summary>
        public Expression<Func<EVPActionTypes, IVPOutputEntry, bool>> Action
        {
            get;
            private set;
        }

        public string ImageSource
        {
            get;
            set;
        }

        public string UICaption
        {
            get;
            set;
        }

        #endregion

        #region Implementation of IVPTreeItemTooltipOwner

        /// <summary>
        /// Sets all four tooltip texts together; passing null clears the matching one.
        /// </summary>
        public virtual void SetTooltipInfo(string header, string message, string description, string remark)
        {
            TooltipHeader = header;
            TooltipMessage = message;
            TooltipDescription = description;
            TooltipRemark = remark;
        }

        public virtual string TooltipHeader
        {
            get;
            protected set;
        }

        public virtual string TooltipMessage
        {
            get;
            protected set;
        }

        public virtual string TooltipDescription
        {
            get;
            protected set;
        }

        public virtual string TooltipRemark
        {
            get;
            protected set;
        }

        public virtual BitmapSource TooltipPreviewImage
        {
            // No preview image is provided; subclasses may override this.
            get { return null; }
        }

        #endregion

        #region Implementation of IVPGlobalEventCacheOwner

        bool IVPGlobalEventCacheOwner.IsProjectChildren
        {
            get { return true; }
        }
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            OnDispose();
        }

        public virtual void OnDispose()
        {
            // After this, OnExecuteAction is a no-op because Action is null, and the command is no
            // longer available for binding.
            ContextMenuItemClickCommand = null;
            Action = null;
        }

        #endregion
    }
}
