/*
 * Sorted list of UrlZone entries keyed by their sort key, with an active flag.
 */
using System;
using System.Collections.Generic;

namespace ZoneMappings
{
    public class UrlList : SortedList<String, UrlZone>
    {
        public bool bActive;

        public void Add(UrlZone urlZone)
        {
            base.Add(urlZone.SortKey(), urlZone);
        }
    }
}
