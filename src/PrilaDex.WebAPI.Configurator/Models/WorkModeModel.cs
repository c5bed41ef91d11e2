/*
 * Pairs a numeric work mode id with its display name.
 */
using System;

namespace PrilaDex.WebAPI.Configurator.Models
{
    public class WorkModeModel
    {
        public int Id
        {
            get; set;
        }

        public String Name
        {
            get; set;
        }
    }
}
