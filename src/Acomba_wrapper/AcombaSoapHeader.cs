/*
 * Adds a version string to SOAP messages as a header.
 */
using System;
using System.Web.Services.Protocols;

namespace Acomba_wrapper {
    public class AcombaSoapHeader : SoapHeader {
        public String version;
    }
}
