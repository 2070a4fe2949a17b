/*
 * Looks up which features a database connection supports, keyed by its lower-cased type name, with
 * an Arrays flag for each known provider.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dapper
{
    public class FeatureSupport
    {
        private static readonly Dictionary<string, FeatureSupport> FeatureList = new Dictionary<string, FeatureSupport>
        {
            { "sqlserverconnection", new FeatureSupport { Arrays = false } },
            { "npgsqlconnection", new FeatureSupport { Arrays = true } }
        };

        public static FeatureSupport Get(IDbConnection connection)
        {
            string typeName = connection.GetType().Name.ToLower();
            FeatureSupport features;
            if (!FeatureList.TryGetValue(typeName, out features))
            {
                // An unknown connection type falls back to the first entry the dictionary
                // enumerates.
                return FeatureList.Values.First();
            }
            return features;
        }

        public bool Arrays { get; set; }
    }
}
