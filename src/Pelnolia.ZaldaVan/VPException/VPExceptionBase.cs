/*
 * Abstract base for the program's exceptions: it records who raised the error (the sender, its
 * type name as Owner, the calling function as Source), an optional numeric code, and message and
 * detail texts, and builds display strings from them. Message is resolved lazily: first the
 * explicit text, then the inner exception's message, then the base message. ToString,
 * ToNormalizedString and ToShortString put this together with labels from the language manager,
 * and ToNormalizedString also walks the whole inner-exception chain. Flush and ShowError are left
 * to subclasses. Dispose clears the references and the explicit message.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPException
{
    /// <summary>
    /// Basisklasse aller VP-Exceptions
    /// </summary>
    [ComVisible(false)]
    public abstract class VPExceptionBase : Exception, IVPException, IVPMessageContentOwner, IDisposable
    {
        public abstract void Flush();

        public abstract void ShowError();
        #region private fields

        /// <summary>
        /// Explicit header text; while it is empty, HeaderCaption returns Source instead.
        /// </summary>
        private string _header = string.Empty;
        private string _iconSource = "/Pelnolia.Icons;component/Basic/Error_128.png";
        private string _messageDetail = string.Empty;
        private const string DefaultMessage = "";
        /// <summary>
        /// Explicit message. It is filled by the message-plus-Exception constructor or the
        /// content-owner setter, or cached by the Message getter from the inner exception.
        /// </summary>
        private string _message = string.Empty;
        private ZaldaVan.VPTypes.Enumeration.EVPErrorTypes _type;
        /// <summary>
        /// Stored unsigned and converted on each ErrorCode read and write, so in the default
        /// unchecked context a code of 4294967295 reads back as -1.
        /// </summary>
        private uint _errorcode;

        #endregion

        #region IVEException Member

        public object Identifier
        {
            get;
            set;
        }

        public virtual object MessageContext
        {
            get;
            set;
        }

        public object Sender
        {
            get;
            set;
        }

        public string Owner
        {
            get;
            protected set;
        }

        public string OutputSourceCaption { get; set; }

        public int ErrorCode
        {
            get
            {
                return (int)_errorcode;
            }
            protected set
            {
                _errorcode = (uint)value;
            }

        }

        /// <summary>
        /// The inner exception's message is copied into _message on the first read, so later reads
        /// keep it even if nothing else sets the text. When both are empty, base.Message returns
        /// whatever text the constructor passed to the base.
        /// </summary>
        public override string Message
        {
            get
            {
                if (InnerException != null && string.IsNullOrEmpty(_message))
                {
                    _message = InnerException.Message;
                }
                return _message.Length > 0 ? _message : base.Message;
            }
        }

        /// <summary>
        /// Writing through the content-owner interface replaces the explicit text, which then takes
        /// precedence over the inner exception's message.
        /// </summary>
        string IVPMessageContentOwner.Message
        {
            get { return Message; }
            set { _message = value; }
        }

        public bool IsTopMost { get; set; }

        public ZaldaVan.VPTypes.Enumeration.EVPErrorTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public object Context { get; set; }

        public bool DontShowNextTimes { get; set; }

        public virtual string MessageDetail
        {
            get { return _messageDetail; }
            set { _messageDetail = value; }
        }

        public virtual string IconSource
        {
            get { return _iconSource; }
            set { _iconSource = value; }
        }

        public virtual string HeaderCaption
        {
            // Source is the function name given to the constructors, or "Unknown" from the
            // parameterless one.
            get { return string.IsNullOrEmpty(_header) ? Source : _header; }
            set { _header = value; }
        }

        public virtual EVPMessageButtons Buttons
        {
            get { return EVPMessageButtons.OkButton; }
            set { }
        }

        #endregion

        /// <summary>
        /// Without a sender, the exception names itself as sender and uses "Unknown" for both owner
        /// and source.
        /// </summary>
        protected VPExceptionBase()
            : base(DefaultMessage)
        {
            Sender = this;
            Owner = "Unknown";
            base.Source = "Unknown";
        }

        /// <summary>
        /// The sender must not be null: its runtime type name becomes Owner, and calling GetType on
        /// null throws.
        /// </summary>
        protected VPExceptionBase(object sender, string func)
            : base(DefaultMessage)
        {
            Sender = sender; Owner = sender.GetType().Name;
            base.Source = func;
        }

        protected VPExceptionBase(object sender, string func, Exception e)
            : base(DefaultMessage, e)
        {
            Sender = sender;
            Owner = sender.GetType().Name;
            base.Source = func;
        }

        /// <summary>
        /// The inner argument is converted with as, so an IVPException that is not an Exception
        /// leaves InnerException null.
        /// </summary>
        protected VPExceptionBase(object sender, string func, string message, IVPException e)
            : base(message, e as Exception)
        {
            Sender = sender;
            Owner = sender.GetType().Name;
            base.Source = func;
        }

        protected VPExceptionBase(object sender, string func, string message, Exception e)
            : base(message, e)
        {
            Sender = sender;
            Owner = sender.GetType().Name;
            base.Source = func;
            // Only this constructor fills _message directly; the others rely on the Message
            // getter's fallback.
            _message = message;
        }


        protected VPExceptionBase(object sender, string func, string message)
            : base(message)
        {
            Sender = sender;
            Owner = sender.GetType().Name;
            base.Source = func;
        }


        /// <summary>
        /// The error-code constructors pass no message text, so Message comes from the inner
        /// exception when there is one.
        /// </summary>
        protected VPExceptionBase(object sender, string func, uint errorCode)
            : base(DefaultMessage)
        {
            _errorcode = errorCode;
            Owner = sender.GetType().Name;
            Source = func;
            Sender = sender;
        }


        protected VPExceptionBase(object sender, string func, uint errorCode, IVPException exception)
            : base(DefaultMessage, exception as Exception)
        {
            _errorcode = errorCode;
            Owner = sender.GetType().Name;
            Source = func;
            Sender = sender;
        }

        /// <summary>
        /// Inneren Exceptions ausgeben
        /// </summary>
        /// <param name="level"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private string ExtractInnerException(int level, Exception ex)
        {
            // Builds one text line per exception in the chain, recursing through InnerException
            // until it reaches null. Example: for an inner VPExceptionBase with detail "x" and
            // code 7 whose own inner exception is a plain one, the result is the heading, its
            // message, the label with 7, "[x]", and then the plain message, each on a new line.
            string result = string.Empty;
            if (ex != null)
            {
                if (level == 0)
                    result = $"\n{ZaldaVanLanguageManager.Instance.GetText(5000001)}";

                if (ex is VPExceptionBase)
                {
                    result += $"\n{((VPExceptionBase)ex).Message}";

                    if (((VPExceptionBase)ex).MessageDetail.Length > 0)
                    {
                        result += $"\n{ZaldaVanLanguageManager.Instance.GetText(5000002)} {((VPExceptionBase)ex).ErrorCode}\n[{((VPExceptionBase)ex).MessageDetail}]";
                    }
                }
                else
                    result += $"\n{ex.Message}";
                // The pre-increment passes level+1, so only the outermost call adds the heading.
                result += ExtractInnerException(++level, ex.InnerException);
            }
            return result;
        }

        /// <summary>
        /// Owner and Source are joined directly; the detail line appears only when MessageDetail is
        /// non-empty.
        /// </summary>
        public override string ToString()
        {
            if (MessageDetail.Length > 0)
                return $"{Message}\n{ZaldaVanLanguageManager.Instance.GetText(5000003)} {MessageDetail}\n{ZaldaVanLanguageManager.Instance.GetText(5000004)} {Owner}{Source}";
            return $"{Message}\n{ZaldaVanLanguageManager.Instance.GetText(5000004)} {Owner}{Source}";
        }

        /// <summary>
        /// Nachricht inklusive möglicher Inner Exceptions und Fehlerwerten
        /// </summary>
        /// <param name="withInnerException"></param>
        /// <returns></returns>
        public virtual string ToNormalizedString(bool withInnerException = true)
        {
            // Builds the same text as ToString, independently of it.
            string exceptionMssage = MessageDetail.Length > 0
                ? $"{Message}\n{ZaldaVanLanguageManager.Instance.GetText(5000003)} {MessageDetail}\n{ZaldaVanLanguageManager.Instance.GetText(5000004)} {Owner}{Source}"
                : $"{Message}\n{ZaldaVanLanguageManager.Instance.GetText(5000004)} {Owner}{Source}";

            // The chain starts at this exception's InnerException, so the exception itself appears
            // only once, in the header part.
            return withInnerException ? string.Concat(exceptionMssage, ExtractInnerException(0, InnerException)) : exceptionMssage;
        }

        /// <summary>
        /// Kompakte Exception-Message
        /// </summary>
        /// <returns></returns>
        public virtual string ToShortString()
        {
            // Leaves out owner, source and labels; the detail follows on its own line only when it
            // is set.
            return string.IsNullOrEmpty(MessageDetail)
                ? $"{Message}"
                : $"{Message}\n{MessageDetail}";
        }

        public virtual Func<System.Collections.Generic.List<int>, string> GetLanguageIndependentCompilerErrorFunction()
        {
            // Returns no function by default, so callers must handle null unless a subclass
            // overrides this.
            return null;
        }

        /// <summary>
        /// Clears the references and the explicit message but keeps the detail, header, icon, type
        /// and code. Afterwards Message falls back again to the inner exception's message or the
        /// base message.
        /// </summary>
        public virtual void Dispose()
        {
            Context = null;
            Identifier = null;
            MessageContext = null;
            Sender = null;
            Owner = string.Empty;
            OutputSourceCaption = string.Empty;
            _message = string.Empty;
        }
    }
}
