using System;
using PrilaDex.HMF.Objects;
using Unity;

namespace PrilaDex.WebAPI.HMFConnection.Services
{
    /// <summary>
    /// Zalogowana instancja programu Handel z własnym kontenerem potomnym.
    /// </summary>
    public class HmfInstance : IDisposable
    {
        public HmfInstance(int seed, CHFactory factory, IUnityContainer container, string user)
        {
            Seed = seed;
            Factory = factory;
            Container = container;
            User = user;
        }

        public int Seed { get; }

        public CHFactory Factory { get; }

        public IUnityContainer Container { get; }

        public string User { get; }

        public bool IsBusy { get; set; }

        public HmfInstanceInfo Info()
        {
            return new HmfInstanceInfo
            {
                Seed = Seed,
                ServerName = Factory.serwer,
                DatabaseName = Factory.baza,
                Firm = Factory.firma,
                User = User,
                IsBusy = IsBusy,
            };
        }

        public void Dispose()
        {
            Factory.Wyloguj();
            Factory.Dispose();
            Container.Dispose();
        }
    }
}
