using System;
using System.Threading.Tasks;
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

        /// <summary>Początek bieżącej akcji; null gdy instancja jest wolna.</summary>
        public DateTime? ActionStarted { get; set; }

        public bool IsBusy => ActionStarted.HasValue;

        /// <summary>Czy akcja na instancji zakończyła się błędem BTRV.</summary>
        public bool BtrvError { get; set; }

        /// <summary>Czy instancja w czasie timeout odpowiada, że sesja jest zalogowana.</summary>
        public bool Ping(TimeSpan timeout)
        {
            var ping = Task.Run(() => Factory.zalogowany);
            try
            {
                return ping.Wait(timeout) && ping.Result;
            }
            catch (AggregateException)
            {
                return false;
            }
        }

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
