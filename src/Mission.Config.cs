/*
 * Adds each mission's objective text, level index and weapon counters.
 */
using System.Collections.Generic;

public partial class Mission
    {
        public string objective;
        public int index;
        public List<CWeaponTarget> weaponCounters;
    }
