/*
 * Finds the user tied to the current session in three steps: the session's application GUID leads
 * to a login through the application information list, the login leads to a user id, and the id
 * leads to user details. Both lookups are cached in concurrent dictionaries for the life of this
 * instance. GetCurrentUser builds on GetCurrentUserId, so both throw when no session is open or
 * when the session's application is not listed.
 */
namespace PrilaDex.WebAPI.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using PrilaDex.WebAPI.Base.Interfaces;
    using PrilaDex.WebAPI.Base.Objects;
    using PrilaDex.WebAPI.Core.Exceptions;
    using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;
    using PrilaDex.WebAPI.DAL.SQLCreator.Objects;
    using Unity;

    [Obsolete("Please use ICurrentUserService instead.")]
    public class CurrentUserService : ICurrentUserService
    {
        private readonly IUnityContainer unityContainer;
        private readonly Lazy<IApplicationInformationProvider> applicationInformationProvider;

        private readonly ConcurrentDictionary<int, CurrentUserInformation> users =
            new ConcurrentDictionary<int, CurrentUserInformation>();

        private readonly ConcurrentDictionary<Guid, int> usersId = new ConcurrentDictionary<Guid, int>();

        public CurrentUserService(IUnityContainer unityContainer,
            Lazy<IApplicationInformationProvider> applicationInformationProvider)
        {
            this.unityContainer = unityContainer;
            this.applicationInformationProvider = applicationInformationProvider;
        }

        public int GetCurrentUserId()
        {
            var sessionFactory = unityContainer.Resolve<ISessionFactory>();
            if (!sessionFactory.TryGetCurrentSession(out var session))
            {
                throw new UserMustBeLoggedException();
            }

            // A cached id of zero or less is ignored, so such an entry causes a fresh database
            // lookup on every call.
            if (usersId.TryGetValue(session.AppGuid, out var userId) && userId > 0)
            {
                return userId;
            }

            var appInfo = applicationInformationProvider.Value.AppsInfo()
                ?.FirstOrDefault(x => x.AppGuid == session.AppGuid);
            if (appInfo == null)
            {
                throw new ApplicationUsersNotDefinedException();
            }

            userId = GetUserIdByLoginName(appInfo.Login);
            // Concurrent callers may race to fill the same GUID, and AddOrUpdate lets the last
            // write win instead of failing.
            usersId.AddOrUpdate(session.AppGuid, userId, (_, __) => userId);

            return userId;
        }

        public CurrentUserInformation GetCurrentUser()
        {
            var userId = GetCurrentUserId();
            if (users.TryGetValue(userId, out var user))
            {
                return user;
            }

            user = GetUserInformation(userId);
            // A null result from GetUserInformation is cached too, so that id keeps returning null
            // on later calls.
            users.AddOrUpdate(userId, user, (_, __) => user);

            return user;
        }

        private int GetUserIdByLoginName(string loginName)
        {
            var dataAdapter = unityContainer.Resolve<UserDataAdapter>();
            return dataAdapter.GetUserIdByLoginName(loginName);
        }

        private CurrentUserInformation GetUserInformation(int userId)
        {
            var dataAdapter = unityContainer.Resolve<UserDataAdapter>();
            var user = dataAdapter.GetUserById(userId);
            if (user == null)
            {
                // An unknown id yields null rather than an exception, and callers must handle it.
                return null;
            }

            return new CurrentUserInformation(user.Oid, user.LoginName, user.FullName);
        }
    }
}
