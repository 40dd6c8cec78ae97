using System;
using System.Collections.Generic;
using Microsoft.Maui.Storage;

namespace bravivan.mobile {
    public class SecurityService : ISecurityService
    {
        /// <summary>
        /// These constants are not read; the limits in use come from BlockConfigs.
        /// </summary>
        private const int appBlockCount = 10;
        private const int resendCodeBlockedCount = 3;
        private const int verifyEmailBlockedCount = 3;

        public SecurityService() { }

        public enum BlockAction { App, ResendCode, VerifyEmail }

        // Config: BlockAction -> (attempts before blocking, minutes blocked)
        private static readonly Dictionary<BlockAction, (int blockCount, int blockMinutes)> BlockConfigs =
            new Dictionary<BlockAction, (int, int)>
        {
            { BlockAction.App,        (10, 60) }, // 10 attempts, 60 minutes
            { BlockAction.ResendCode, (3,  30) },  // 3 resends, 30 minutes
            { BlockAction.VerifyEmail,(3, 30) }   // 3 attempts, 30 minutes
        };

        // Returns the remaining blocked minutes for the action
        public static int GetBlockedMinutes(BlockAction action)
        {
            // An action without a config is never blocked.
            if (!BlockConfigs.TryGetValue(action, out var cfg)) return 0;

            var count = Preferences.Default.Get($"Secure-{action}-Count", 0);

            //count > CONFIG blockcount
            if (count > cfg.blockCount)
            {
                // Block duration is taken from the config
                var blockTimeout = cfg.blockMinutes;

                // DateTime.MinValue as the default makes the remaining time negative, so a missing
                // timestamp counts as expired.
                var lastTime = Preferences.Default.Get($"Secure-{action}-LastBlockTime", DateTime.MinValue);

                // Remaining time: last block time plus the timeout, minus now
                var remaining = lastTime.AddMinutes(blockTimeout) - DateTime.Now;
                // Rounded up so a partial minute still shows as blocked; 30.2 minutes left gives
                // 31.
                var minutes = (int)Math.Ceiling(remaining.TotalMinutes);

                if (minutes <= 0)
                {
                    // Block expired, reset count
                    Preferences.Default.Set($"Secure-{action}-Count", 0);
                    Preferences.Default.Remove($"Secure-{action}-LastBlockTime");

                    return 0;
                }
                // Still blocked, return remaining minutes
                else if (minutes > 0)
                {
                    return minutes;
                }
            }

            return 0;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an action missing from BlockConfigs.
        /// </summary>
        public static void IncrementCount(BlockAction action)
        {
            // Read saved count and add 1
            var count = Preferences.Default.Get($"Secure-{action}-Count", 0) + 1;

            // Save new count
            Preferences.Default.Set($"Secure-{action}-Count", count);

            // Start the block when the limit is exceeded
            if (count > BlockConfigs[action].blockCount)
                Preferences.Default.Set($"Secure-{action}-LastBlockTime", DateTime.Now);
        }

        /// <summary>
        /// Wipes every preference the app stores, not only the block keys; only the App attempt
        /// count and block time are kept, so clearing cannot lift the app lock.
        /// </summary>
        public static void Clear()
        {
            var attemptcount = Preferences.Default.Get($"Secure-{BlockAction.App}-Count", 0);
            var lastBlockTime = Preferences.Default.Get($"Secure-{BlockAction.App}-LastBlockTime", DateTime.MinValue);
            Preferences.Default.Clear();

            // Keep the app attempt count
            Preferences.Default.Set($"Secure-{BlockAction.App}-Count", attemptcount);
            if (lastBlockTime != DateTime.MinValue)
                Preferences.Default.Set($"Secure-{BlockAction.App}-LastBlockTime", lastBlockTime);
        }

    }
}
