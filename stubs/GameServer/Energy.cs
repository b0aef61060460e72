// Part of the stand-in for the game's servers (plain, local): the account's energy on the client's clock. Below
// maxforce a point comes back every five minutes, the first countTime ms (replies.json: the account's player) after
// the account's first request of the run, as the client's LocalTimer counts from the login reply; once full the
// clock stops, and the next point comes five minutes after the energy falls below full again. Each request and each
// player value told (curforce; countTime: the ms to the next point, rounded up to a whole second as the client
// counts seconds) first takes in the points come back since.
using System;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        const long EnergyMs = 5 * 60 * 1000;

        sealed class EnergyClock { public DateTime Next; }   // the next point; MinValue while full

        readonly ConditionalWeakTable<Account, EnergyClock> energy = new ConditionalWeakTable<Account, EnergyClock>();

        /// <summary>The clock the energy comes back by: the machine's, unless a test gives its game's (whose frames run
        /// faster than the machine's time, as the client's LocalTimer counts them).</summary>
        public Func<DateTime> EnergyNow = () => DateTime.UtcNow;

        void Energy(Account a)
        {
            DateTime now = EnergyNow();
            EnergyClock c = energy.GetValue(a, _ => new EnergyClock { Next = now.AddMilliseconds(Num(a.Player["countTime"])) });
            long cur = Num(a.Player["curforce"]), max = Num(a.Player["maxforce"]);
            if (cur < max && c.Next == DateTime.MinValue) c.Next = now.AddMilliseconds(EnergyMs);
            for (; cur < max && c.Next <= now; c.Next = c.Next.AddMilliseconds(EnergyMs)) cur++;
            if (cur >= max) c.Next = DateTime.MinValue;
            if (cur != Num(a.Player["curforce"])) a.Player["curforce"] = cur;
            a.Player["countTime"] = cur >= max ? 0 : (long)Math.Ceiling((c.Next - now).TotalSeconds) * 1000;
        }
    }
}
