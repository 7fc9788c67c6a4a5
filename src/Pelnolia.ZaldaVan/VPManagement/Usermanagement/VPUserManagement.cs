using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Usermanagement
{
    /// <summary>
    /// The user management over the Usermanagement binding: the users with their passwords, the accounts
    /// (security roles and function profiles) and their rights, the login and the permission checks of the logged-in user.
    /// A password is stored as a random salt followed by its PBKDF2 key (see HashPassword and seed-users.sql).
    /// </summary>
    /// <example>
    /// VPBindingManager.Instance.UserManagement = new VPUserManagement(VPBindingManager.Instance.DataManagement);
    /// VPBindingManager.Instance.UserManagement.Init(VPBindingManager.Instance.DataManagement.DefaultConnector);
    /// </example>
    [ComVisible(false)]
    public class VPUserManagement : IVPUserManagement
    {
        #region Member

        private static readonly Type[] InstanceTypes = { typeof(VPUser), typeof(VPUserAccount), typeof(VPUserRule), typeof(VPUserDescription) };

        private const int SaltSize = 16;
        private const int HashIterations = 100000;

        private readonly IVPDataManagement _dataManagement;

        /// <summary>
        /// The stored password hashes by user id
        /// </summary>
        private readonly Dictionary<Guid, byte[]> _passwords = new Dictionary<Guid, byte[]>();

        private IVPDataAccessor _accessor;

        #endregion

        #region Ctor

        public VPUserManagement(IVPDataManagement dataManagement)
        {
            _dataManagement = dataManagement;
        }

        #endregion

        #region Properties

        public ObservableCollection<IVPUserAccount> Accounts { get; } = new ObservableCollection<IVPUserAccount>();

        /// <summary>
        /// The user of the last successful login; null before
        /// </summary>
        public IVPUser CurrentUser { get; private set; }

        public ObservableCollection<IVPUser> Users { get; } = new ObservableCollection<IVPUser>();

        public IEnumerable<IVPUserAccount> FunctionAccounts => Accounts.Where(account => account.AccountType == EVPUserAccountType.Function);

        public IEnumerable<IVPUserAccount> SecurityAccounts => Accounts.Where(account => account.AccountType == EVPUserAccountType.Security);

        #endregion

        #region Init

        /// <summary>
        /// Loads the users and accounts from the default connector of the data management.
        /// </summary>
        public bool Init()
        {
            return Init(_dataManagement.DefaultConnector);
        }

        /// <summary>
        /// Loads the rights, the accounts with their rights and the users with their passwords and accounts
        /// from the Usermanagement binding of the connector.
        /// </summary>
        /// <returns>false, if the connector has no Usermanagement binding or reading failed (AccessorException of the accessor).</returns>
        public bool Init(Guid connectorId)
        {
            CurrentUser = null;
            Users.Clear();
            Accounts.Clear();
            _passwords.Clear();

            _accessor = _dataManagement.GetAccessor(connectorId, EVPBindingType.Usermanagement);
            if (_accessor == null)
                return false;

            try
            {
                var rules = new Dictionary<int, IVPUserRule>();
                _accessor.ReadData<IVPTableUserMgmRight>(row => rules[row.id] = new VPUserRule
                {
                    Id = row.guid,
                    Link = row.id,
                    Name = row.name,
                    RuleType = (EVPUserAccountType)row.type,
                    Description = Describe(row.Description),
                }, new VPDataAccessorReadArguments());

                _accessor.ReadData<IVPTableUserMgmSecurityRole>(row =>
                    Accounts.Add(Account(row, EVPUserAccountType.Security, row.UserRole2Rights.Select(right => rules[right.right_link]))),
                    new VPDataAccessorReadArguments());
                _accessor.ReadData<IVPTableUserMgmProfile>(row =>
                    Accounts.Add(Account(row, EVPUserAccountType.Function, row.UserProfile2Rights.Select(right => rules[right.right_link]))),
                    new VPDataAccessorReadArguments());

                _accessor.ReadData<IVPTableUserMgmUser>(row => Users.Add(User(row)), new VPDataAccessorReadArguments());
                return true;
            }
            catch (ZaldaVanException ex)
            {
                if (_accessor.AccessorException == null)
                    _accessor.AccessorException = ex;
                return false;
            }
        }

        private static IVPUserAccount Account(IVPTableUserMgmAccount row, EVPUserAccountType accountType, IEnumerable<IVPUserRule> rules)
        {
            var account = new VPUserAccount
            {
                AccountType = accountType,
                Id = row.guid,
                Link = row.id,
                Name = row.name,
                Description = Describe(row.Description),
            };
            account.Rules.AddRange(rules);
            return account;
        }

        private IVPUser User(IVPTableUserMgmUser row)
        {
            var user = new VPUser
            {
                Id = row.guid,
                Link = row.id,
                Name = row.name,
                FullName = row.full_name,
                PersonalNumber = row.personal_number,
                IsDeleted = row.bDeleted != 0,
                Description = Describe(row.Description),
                UserFunctionAccount = FunctionAccounts.FirstOrDefault(account => account.Link == row.profile_link),
                UserSecurityAccount = SecurityAccounts.FirstOrDefault(account => account.Link == row.security_link),
            };

            var password = row.UserPassword;
            if (password != null)
            {
                user.PasswordChangeableByUser = password.changeableByUser;
                user.PasswordChangeByNextLogin = password.changeByNextLogin;
                user.PasswordExpire = password.expire;
                user.PasswordExpirationDate = VPDataConvertFunction.GetLocalTime(password.tExpirationDate);
                user.PasswordVersion = password.version;
                if (password.password != null)
                    _passwords[user.Id] = password.password.ToArray();
            }
            return user;
        }

        private static IVPDescriptionInfo Describe(IVPTableDescription row)
        {
            return row == null
                       ? null
                       : new VPUserDescription
                       {
                           InfoId = row.guid,
                           InfoLink = row.id,
                           InfoTag = row.description_tag,
                           InfoTagId = row.description_tag_id,
                           InfoText = row.default_text,
                           InfoModification = VPDataConvertFunction.GetLocalTime(row.tLastModified),
                       };
        }

        #endregion

        #region Login

        /// <summary>
        /// Logs the user in: it must not be deleted, its password must not have expired and the password must be the stored one.
        /// On success the user becomes the <see cref="CurrentUser"/>.
        /// </summary>
        public bool Login(IVPUser user, string password)
        {
            if (user == null || user.IsDeleted || !_passwords.TryGetValue(user.Id, out var stored))
                return false;
            if (user.PasswordExpire && user.PasswordExpirationDate <= DateTime.Now)
                return false;
            if (!stored.SequenceEqual(HashPassword(password, stored.Take(SaltSize).ToArray())))
                return false;

            CurrentUser = user;
            return true;
        }

        public bool Login(string user, string password)
        {
            return Login(GetUser(user), password);
        }

        /// <summary>
        /// The stored form of a password: its salt (<see cref="SaltSize"/> bytes, new and random without <paramref name="salt"/>)
        /// followed by the PBKDF2 key (HMAC-SHA-256, <see cref="HashIterations"/> iterations, 32 bytes) of the password with that salt.
        /// </summary>
        private static byte[] HashPassword(string password, byte[] salt = null)
        {
            using (var pbkdf2 = salt == null
                       ? new Rfc2898DeriveBytes(password ?? string.Empty, SaltSize, HashIterations, HashAlgorithmName.SHA256)
                       : new Rfc2898DeriveBytes(password ?? string.Empty, salt, HashIterations, HashAlgorithmName.SHA256))
                return pbkdf2.Salt.Concat(pbkdf2.GetBytes(32)).ToArray();
        }

        #endregion

        #region Users

        public IVPUser GetUser(string username)
        {
            return Users.FirstOrDefault(user => user.Name == username);
        }

        public IVPUser GetUser(Guid userid)
        {
            return Users.FirstOrDefault(user => user.Id == userid);
        }

        /// <summary>
        /// Writes the new user with its description and the hash of its <see cref="IVPUser.Password"/> (one transaction)
        /// and adds it to <see cref="Users"/>; the user gets its id and link.
        /// </summary>
        public void AddUser(IVPUser user)
        {
            if (_accessor == null)
                throw new ZaldaVanException(this, "::AddUser", "The user management is not initialised (Init).");

            if (user.Id == Guid.Empty)
                user.Id = Guid.NewGuid();
            var hash = HashPassword(user.Password);
            var now = VPDataConvertFunction.GetUtcTimeStamp();
            var source = _accessor.DataSource;
            var isTransactionUsed = !source.IsTransactionUsed() && source.BeginTransaction();
            var saved = false;
            try
            {
                var row = source.CreateObjectMappingInstance<IVPTableUserMgmUser>(EVPDataSourceSubContext.UserData);
                if (user.Description != null)
                {
                    var description = source.CreateObjectMappingInstance<IVPTableDescription>(EVPDataSourceSubContext.Description);
                    description.guid = user.Description.InfoId == Guid.Empty ? Guid.NewGuid() : user.Description.InfoId;
                    description.default_text = user.Description.InfoText;
                    description.description_tag = user.Description.InfoTag;
                    description.description_tag_id = user.Description.InfoTagId;
                    description.tLastModified = now;
                    _accessor.WriteData(description);
                    user.Description.InfoLink = row.description_link = description.id;
                }

                row.guid = user.Id;
                row.name = user.Name;
                row.full_name = user.FullName;
                row.personal_number = user.PersonalNumber;
                row.profile_link = user.UserFunctionAccount?.Link ?? 0;
                row.security_link = user.UserSecurityAccount?.Link ?? 0;
                row.tCreated = row.tLastModified = now;
                _accessor.WriteData(row);

                var password = source.CreateObjectMappingInstance<IVPTableUserMgmPassword>(EVPDataSourceSubContext.UserPassword);
                password.user_link = row.id;
                password.password = new Binary(hash);
                password.changeableByUser = user.PasswordChangeableByUser;
                password.changeByNextLogin = user.PasswordChangeByNextLogin;
                password.expire = user.PasswordExpire;
                password.tExpirationDate = user.PasswordExpire ? VPDataConvertFunction.GetUtcTimeStamp(user.PasswordExpirationDate) : 0;
                password.version = user.PasswordVersion;
                password.tLastModified = now;
                _accessor.WriteData(password);

                row.password_link = password.id;
                _accessor.WriteData(row);
                user.Link = row.id;
                saved = true;
            }
            finally
            {
                if (isTransactionUsed)
                {
                    if (saved)
                        source.CommitTransaction();
                    else
                        source.RollbackTransaction();
                }
            }

            _passwords[user.Id] = hash;
            Users.Add(user);
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Gives true, if the security role or the function profile of the current user holds the right.
        /// </summary>
        public bool CheckPermission(EVPUserRightPermissionIdents right)
        {
            var user = CurrentUser;
            return user != null
                   && new[] { user.UserSecurityAccount, user.UserFunctionAccount }
                       .Where(account => account != null)
                       .SelectMany(account => account.Rules)
                       .Any(rule => rule.Link == (int)right);
        }

        #endregion

        #region Instances

        /// <summary>
        /// Creates a new user, account, right or description: the class of the user management that implements TObject.
        /// </summary>
        public TObject CreateObjectInstance<TObject>() where TObject : IVPCreatableDataSourceObject
        {
            var type = InstanceTypes.FirstOrDefault(instanceType => typeof(TObject).IsAssignableFrom(instanceType));
            if (type == null)
                throw new ZaldaVanException(this, "::CreateObjectInstance", $"The user management creates no {typeof(TObject).Name}.");
            return (TObject)Activator.CreateInstance(type);
        }

        #endregion
    }
}
