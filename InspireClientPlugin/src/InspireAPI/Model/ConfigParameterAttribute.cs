/*
 * Pairs a Guid identifier with a map of string keys to string values.
 */
using System;
using System.Collections.Generic;

namespace InspireClientPlugin.InspireAPI.Model
{

    public struct ConfigParameterAttribute
    {
        public Guid uuid;

        public Dictionary<string, string> parameter;
    }
}
