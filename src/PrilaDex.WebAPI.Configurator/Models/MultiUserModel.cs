/*
 * Describes one user instance entry; each new object starts with its own random Guid, instance
 * number 1 and a separate random uppercase token, while login and password stay unset until
 * assigned.
 */
using System;

namespace PrilaDex.WebAPI.Configurator.Models
{
    public class MultiUserModel
    {
        public MultiUserModel()
        {
            this.Guid = Guid.NewGuid();

            this.InstanceNumber = 1;
            this.Token = Guid.NewGuid().ToString().ToUpperInvariant();
        }

        public Guid Guid { get; private set; }

        public int InstanceNumber { get; set; }

        public string Token { get; set; }

        public string UserLogin { get; set; }

        public string UserPassword { get; set; }
    }
}
