/*
 * Base for entities keyed by cp and unique, whose ToString gives indented JSON of the runtime
 * type's public properties.
 */
using System;
using Newtonsoft.Json;

namespace Acomba_wrapper
{
    public class BaseEntity
    {
        public int cp { get; set; }
        public int unique { get; set; }

        public override String ToString()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }
    }
}
