// Stand-in for PrilaDex.OnlineLicencing (licensing library): TargetIdGenerator (only registered by the project).
using System;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class TargetIdGenerator : ITargetIdGenerator
    {
        public string GetNewTargetId() => Guid.NewGuid().ToString("D").ToUpperInvariant();
    }
}
