/*
 * Represents one consistency-check message that is also a ZaldaVanException, so it can be thrown
 * or shown as an output entry. Its text comes either from a localized message code or from a list
 * of strings. It holds ordered action items and sub-messages in lists that are changed under a
 * single lock. Its error type picks a consistency icon from the message type. Flush and
 * RemoveOutput both work against the S7 consistency output controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Consistency;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyMessageOutput : ZaldaVanException, IVPConsistencyOutputEntry, IVPOutputEntry
    {
        /// <summary>
        /// Items are added here and read for ordering only while _syncRoot is held; Dispose also
        /// takes this lock before disposing them.
        /// </summary>
        private readonly IList<IVPActionItem> _actions = new List<IVPActionItem>();
        private readonly IList<IVPConsistencyOutputEntry> _subMessages = new List<IVPConsistencyOutputEntry>();
        private readonly object _syncRoot = new object();

        public IVPLanguageManager Langloader => ZaldaVanLanguageManager.Instance;
        public int Sequence { get; set; }

        /// <summary>
        /// Typed view of MessageObject: the getter returns null when MessageObject holds anything
        /// other than an engine context.
        /// </summary>
        public IVPConsistencyEngineContext ConsistencyEngineAsMessageContext
        {
            get => MessageObject as IVPConsistencyEngineContext;
            set => MessageObject = value;
        }

        /// <summary>
        /// Typed view of Identifier: the getter returns null when Identifier is not a consistency
        /// member.
        /// </summary>
        public IVPConsistencyMember ConsistencyMemberAsIdentifier
        {
            get => Identifier as IVPConsistencyMember;
            set => Identifier = value;
        }

        #region Constructor

        public VPConsistencyMessageOutput(object sender, string func)
            : base(sender, func)
        {
        }

        public VPConsistencyMessageOutput(object sender, string func, Exception e)
            : base(sender, func, e)
        {
        }

        public VPConsistencyMessageOutput(object sender, string func, string message, Exception e)
            : base(sender, func, message, e)
        {
        }

        public VPConsistencyMessageOutput(object sender, string func, string message)
            : base(sender, func, message)
        {
        }

        /// <summary>
        /// The base already receives the code as uint. SetMessage then sets ErrorCode, marks the
        /// message as Valid and loads the localized text for that code.
        /// </summary>
        public VPConsistencyMessageOutput(object sender, string func, EVPConsistencyMessageCodes msgCode)
            : base(sender, func, (uint)msgCode)
        {
            SetMessage(msgCode);
        }

        public VPConsistencyMessageOutput(object sender, string func, EVPConsistencyMessageCodes msgCode, IVPException e)
            : base(sender, func, (uint)msgCode, e)
        {
            SetMessage(msgCode);
        }

        /// <summary>
        /// The first string becomes the Message and every string goes into MessageDetail. A null or
        /// empty array leaves both unset.
        /// </summary>
        public VPConsistencyMessageOutput(object sender, string func, string[] messages)
            : base(sender, func)
        {
            SetMessage(messages);
        }

        public VPConsistencyMessageOutput(object sender, string func, string[] messages, Exception e)
            : base(sender, func, e)
        {
            SetMessage(messages);
        }

        public VPConsistencyMessageOutput()
        {
        }

        /// <summary>
        /// Actions are disposed and cleared before the references are dropped. The finally block
        /// makes sure base.Dispose runs even if an action's Dispose throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (_actions != null)
                {
                    lock(_syncRoot)
                    {
                        if (_actions != null)
                        {
                            foreach (var messageActionItem in _actions)
                                messageActionItem.Dispose();
                            _actions.Clear();
                        }
                    }
                }

                // These setters write through to Identifier and MessageObject, so both base
                // references are cleared.
                Identifier = null;
                ConsistencyEngineAsMessageContext = null;
            }
            finally
            {
                base.Dispose();
            }
        }
        #endregion

        public DateTime? ConsistencyRepairStartTime { get; set; }

        /// <summary>
        /// Looks only at this message's own type and its direct sub-items, not at sub-items of
        /// sub-items. ContainsWarning below follows the same rule for warnings.
        /// </summary>
        public bool ContainsError()
        {
            if (ErrorType.ErrorType == EVPErrorTypes.Error)
                return true;

            // Check sub messages
            if (SubItems.Any() && (SubItems.FirstOrDefault(x => x.ErrorType.ErrorType == EVPErrorTypes.Error) != null))
                return true;

            return false;
        }

        public bool ContainsWarning()
        {
            if (ErrorType.ErrorType == EVPErrorTypes.Warning)
                return true;

            // Check sub messages
            if (SubItems.Any() && SubItems.FirstOrDefault(x => x.ErrorType.ErrorType == EVPErrorTypes.Warning) != null)
                return true;

            return false;
        }

        #region Private methods
        private void SetMessage(EVPConsistencyMessageCodes msgCode)
        {
            ErrorCode = (int)msgCode;
            ConsistencyMessageType = EVPConsistencyMessageType.Valid;
            
            // If there is no text for the code, the fallback is itself a localized template with
            // the enum value inserted into it.
            var message = Langloader.GetText(ErrorCode, string.Format(Langloader.GetText(100035026, "@Unbekannte Fehlernummer. {0}"), msgCode));
            ((IVPMessageContentOwner)this).Message = message;
        }

        /// <summary>
        /// For example, {"A", "B"} gives Message "A" and MessageDetail "A" and "B", each on its own
        /// line.
        /// </summary>
        private void SetMessage(IList<string> msgBuffer)
        {
            if (msgBuffer == null || msgBuffer.Count <= 0)
                return;

            ((IVPMessageContentOwner)this).Message = msgBuffer[0];

            var msgDetail = new StringBuilder();
            foreach (var msg in msgBuffer)
            {
                msgDetail.AppendLine(msg);
            }

            MessageDetail = msgDetail.ToString();
        }
        #endregion

        #region IVPConsistencyOutputEntry implementation

        /// <summary>
        /// OrderBy is stable, so actions with equal Sequence keep the order in which CreateAction
        /// added them. SubItems below sorts sub-messages the same way.
        /// </summary>
        public override IEnumerable<IVPActionItem> Actions
        {
            get
            {
                lock(_syncRoot)
                {
                    return _actions.OrderBy(act => act.Sequence);
                }
            }
        }

        public override IEnumerable<IVPOutputEntry> SubItems
        {
            get
            {
                lock(_syncRoot)
                {
                    return _subMessages.OrderBy(msg => msg.Sequence);
                }
            }
        }

        /// <summary>
        /// Every flush from this class goes to the S7 consistency controller rather than to a
        /// caller-chosen one.
        /// </summary>
        public override void Flush()
        {
            Flush(SVPOutputControllerIds.S7ConsistencyController);
        }

        /// <summary>
        /// If that controller is not registered, nothing is removed and no error is raised.
        /// </summary>
        public override void RemoveOutput(Expression<Func<IVPOutputEntry, bool>> criteria)
        {
            if (OutputManager.Controllers.ContainsKey(SVPOutputControllerIds.S7ConsistencyController))
                OutputManager.Controllers[SVPOutputControllerIds.S7ConsistencyController].ClearOutput(criteria);
        }

        /// <summary>
        /// Each read builds a new error type from Type. Error and Warning get their own icons, and
        /// Info and Success share the OK icon. Any other type, or a null result from
        /// CreateErrorType, gets no icon here.
        /// </summary>
        public override IVPErrorType ErrorType
        {
            get
            {
                var errorType = OutputManager.CreateErrorType(Type);
                if (errorType != null)
                {
                    switch (Type)
                    {
                        case EVPErrorTypes.Error:
                            errorType.ImageSource = @"/Pelnolia.Icons;component/Environment/Consistency_Error_16.png";
                            break;
                        case EVPErrorTypes.Warning:
                            errorType.ImageSource = @"/Pelnolia.Icons;component/Environment/Consistency_Warning_16.png";
                            break;
                        case EVPErrorTypes.Info:
                        case EVPErrorTypes.Success:
                            errorType.ImageSource = @"/Pelnolia.Icons;component/Environment/Consistency_OK_16.png";
                            break;
                    }
                }
                return errorType;
            }
            set => base.ErrorType = value;
        }

        public EVPConsistencyMessageType ConsistencyMessageType { get; set; }

        /// <summary>
        /// Returns an empty string rather than null when no project is set.
        /// </summary>
        public string ProjectName => Project == null ? string.Empty : Project.Name;

        public string ConsitencyEngineName { get; set; }

        /// <summary>
        /// The callback receives the action type and an output entry. The action is stored so that
        /// Actions lists it and Dispose disposes it.
        /// </summary>
        public IVPConsistencyMessageAction CreateAction(Pelnolia.ZaldaVan.VPManagement.OutputManagement.EVPActionTypes actionType , Func<EVPActionTypes, IVPConsistencyOutputEntry, bool> action)
        {
            var newAction = new VPConsistencyMessageAction(actionType, action);
            lock (_syncRoot)
            {
                _actions.Add(newAction);
            }
            return newAction;
        }

        /// <summary>
        /// Null and already-added sub-messages are ignored, so each entry appears at most once in
        /// SubItems.
        /// </summary>
        public void AddSubMessage(IVPConsistencyOutputEntry subMessage)
        {
            if (subMessage == null)
                return;

            lock(_syncRoot)
            {
                if (_subMessages.Contains(subMessage))
                    return;
                _subMessages.Add(subMessage);
            }
        }
        #endregion
    }
}
