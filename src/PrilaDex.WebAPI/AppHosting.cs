/*
 * Runs the server's lifecycle in three calls that must come in order: Initialize, then Start, then
 * Stop. Initialize keeps the container, logger and common settings, configures Web API, loads the
 * modules of the one ERP product that is running, rebuilds AutoMapper, upgrades the database
 * schemas and loads the company data. Start opens one OWIN host per configured endpoint, then
 * starts the job scheduler and the watchdog. Start reads fields that only Initialize sets. Stop
 * releases the hosts, then the scheduler, the watchdog and the connection pools.
 */
namespace PrilaDex.WebAPI;

using Core.Interfaces;
using Extensions;
using HMFConnection.Interfaces;
using ITGConnection.Interfaces;
using Lorvomex.WebApi.Infrastructure;
using Microsoft.Extensions.Logging;
using Microsoft.Owin.Hosting;
using Services;
using UnityExtensions;
using System;
using System.Collections.Generic;
using Unity;

/// <summary>
/// Host serwera WebAPI (konsola i usługa Windows): kontener, moduły, aktualizacja bazy, endpointy HTTP, planista zadań.
/// </summary>
public class AppHosting
{
    /// <summary>
    /// Holds one disposable host per started endpoint. Stop disposes the hosts and clears the list,
    /// so a later Start begins with an empty list.
    /// </summary>
    private readonly List<IDisposable> _webApps = new List<IDisposable>();
    private IUnityContainer _container;
    private ILogger _logger;
    private ICommonSettingsProvider _commonSettingsProvider;

    public void Initialize(IUnityContainer container)
    {
        _container = container;
        _logger = container.Resolve<ILogger>();
        _commonSettingsProvider = container.Resolve<ICommonSettingsProvider>();

        container.ConfigureWebApi();

        // Only one module code is loaded: HMF when HMF_Run is set, otherwise FKF, even when
        // FKF_Run is false.
        var moduleCode = _commonSettingsProvider.HMF_Run ? "HMF" : "FKF";
        container.Resolve<IModuleLoader>().LoadAndRegisterModules(moduleCode);

        // Profile AutoMappera dodane przez moduły w Configure() trafiają do mappera dopiero po jego ponownym zbudowaniu.
        container.RegisterAutoMapper();

        // Each product schema is upgraded only when its run flag is set, so both can be upgraded.
        // The common schema is upgraded every time, after them.
        var databaseUpgrade = container.Resolve<DatabaseUpgrade>();
        if (_commonSettingsProvider.HMF_Run)
        {
            databaseUpgrade.UpgradeHmDbSchema();
        }

        if (_commonSettingsProvider.FKF_Run)
        {
            databaseUpgrade.UpgradeFkDbSchema();
        }

        databaseUpgrade.UpgradeCommonDbSchema();
        container.LoadCompanyInformation();
    }

    public void Start()
    {
        foreach (var endpoint in _commonSettingsProvider.Endpoints)
        {
            // Each endpoint's Startup is built on the same container, so all hosts share one set
            // of registrations.
            _webApps.Add(WebApp.Start(new StartOptions(endpoint), app => new Startup(_container).Configuration(app)));
            _logger.LogInformation($"Uruchomiono WebAPI pod adresem {endpoint}");
        }

        // The scheduler and the watchdog start only after every endpoint is up. If an endpoint
        // fails, the exception is thrown before they start, and the hosts opened so far stay in
        // _webApps for Stop.
        _container.ConfigureJobScheduler();
        _container.Resolve<IWatchdog>().Start();
    }

    public void Stop()
    {
        foreach (var webApp in _webApps)
        {
            webApp.Dispose();
        }

        _webApps.Clear();

        // If Stop runs before Initialize, only the host list has anything to release.
        if (_container == null)
        {
            return;
        }

        _container.Resolve<IWatchdog>()?.Stop();
        _container.Resolve<IJobSchedulerExt>()?.Stop();
        _container.Resolve<IJobSchedulerAsync>()?.StopAsync();
        // Pools are closed only for the modules that the settings mark as running, matching the
        // schema upgrades in Initialize.
        if (_commonSettingsProvider?.HMF_Run == true)
        {
            _container.Resolve<IHmfConnectionPool>()?.CloseAll();
        }

        if (_commonSettingsProvider?.FKF_Run == true)
        {
            _container.Resolve<IItgConnectionPool>()?.CloseAll();
        }

        _logger?.LogInformation("Zatrzymano WebAPI");
    }
}
