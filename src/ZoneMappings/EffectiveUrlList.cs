/*
 * Sorted map from a URL sort key to its effective zone entry.
 */
using System;
using System.Collections.Generic;

namespace ZoneMappings
{
    public class EffectiveUrlList : SortedList<String, EffectiveUrlZone>
    {
    }
}
