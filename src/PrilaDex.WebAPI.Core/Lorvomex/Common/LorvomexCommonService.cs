/*
 * Opens and closes one Lorvomex Common session for the process and tells the module loader which
 * DAL assemblies to load. InitializeSession opens the server session, which fills _ownerTag, then
 * hooks GetRequiredModules onto the module-list event and enters the application instance.
 * CloseSession undoes these steps in reverse order and clears the tag. Exceptions are logged and
 * folded into the returned result rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Lorvomex.Common.Application;
using Lorvomex.Common.Defs;
using Microsoft.Extensions.Logging;

namespace PrilaDex.WebAPI.Core.Lorvomex.Common
{
    public class LorvomexCommonService: ILorvomexCommonService
    {
        private readonly ILogger _logger;
        private string _ownerTag;
        /// <summary>
        /// Static and generated once per process, so every instance shares one session id.
        /// _sessionId below depends on this field being initialized first, and static initializers
        /// run in declaration order.
        /// </summary>
        private static readonly string _clientId = Guid.NewGuid().ToString();
        private static readonly string _sessionId = $"WebAPI_{_clientId}";
        private static readonly object _lock = new object();

        public LorvomexCommonService(ILogger logger)
        {
            _logger = logger;
        }

        public IResult InitializeSession()
        {
            _logger.LogInformation("Inicjalizacja sesji Lorvomex Common. SessionId: {SessionId}", _sessionId);
            // The third argument is whether _ownerTag is empty. CloseSession passes the negation,
            // so the two methods gate on opposite states.
            var result = SCTParamsValidator.Validate(nameof(InitializeSession), new CParamValidator(nameof(_ownerTag), _ownerTag, string.IsNullOrEmpty(_ownerTag)));
            if (!result.Success) return result;

            try
            {
                lock (_lock)
                {
                    // OpenSession writes the owner tag through its out parameter, and CloseSession
                    // later needs it. The handler is attached before EnterInstance so it is
                    // already in place if that call asks for the module list.
                    result.CheckAndVerify(FCommonServer.OpenSession(_sessionId, false, false, out _ownerTag));
                    FModules.ModulesListToLoadCompleting += GetRequiredModules;
                    result.CheckAndVerify(FApplication.EnterInstance(_clientId, _sessionId, string.Empty));
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Błąd podczas inicjalizacji sesji Lorvomex Common. SessionId: {SessionId}", _sessionId);
                result.Add(e);
            }

            return result;
        }

        public IResult CloseSession()
        {
            _logger.LogInformation("Zamykanie sesji Lorvomex Common. SessionId: {SessionId}", _sessionId);
            var result = SCTParamsValidator.Validate(nameof(CloseSession), new CParamValidator(nameof(_ownerTag), _ownerTag, !string.IsNullOrEmpty(_ownerTag)));
            if (!result.Success) return result;

            try
            {
                lock (_lock)
                {
                    FApplication.ExitInstance();
                    FCommonServer.CloseSession(_sessionId, _ownerTag);
                    // Clearing the tag lets a later InitializeSession pass its empty-tag check. If
                    // either call above throws, the tag stays set.
                    _ownerTag = string.Empty;

                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Błąd podczas zamykania sesji Lorvomex Common. SessionId: {SessionId}", _sessionId);
                result.Add(e);
            }

            return result;
        }
        private string GetProductVersion()
        {
            return SCTUtility.GetCoreVersion()?.ToString();
        }

        private string PrepareCommonAssemblyFullName(string name)
        {
            return $"{name}, Version={GetProductVersion()}, Culture=neutral, PublicKeyToken=94f0c0fc2739de1f";
        }

        private void GetRequiredModules(out IEnumerable<IModuleToLoad> modulesToLoad)
        {
            // Assembly.Load runs inside the event handler, so a missing or mismatched assembly
            // throws at that point.
            modulesToLoad = new List<IModuleToLoad>
            {
                new CModuleToLoad(Assembly.Load(PrepareCommonAssemblyFullName("Lorvomex.Modules.DAL")).GetName(), true),
                new CModuleToLoad(Assembly.Load(PrepareCommonAssemblyFullName("Lorvomex.Modules.DALPlugin.MSSQL")).GetName(), true)
            };
        }
    }
}
