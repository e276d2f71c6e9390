/*
 * Exposes a SOAP service that reads and writes customers, products, product groups, tax settings,
 * orders and invoices in the accounting engine through AcoSDK objects. Each web method writes the
 * assembly version into the outgoing header, takes the static lockObject, and calls Global.Login
 * before any SDK work and Global.Logout when done, so requests in this process reach the SDK one
 * at a time. Read methods walk SDK keys with FirstKey/NextKey (or LastKey/PrevKey) and turn cards
 * into the service's data objects through the to* converters; offset and limit count only the
 * records that pass each method's filters. Writes go through SaveTransaction, which fills item
 * lines, lets computeTaxTotals add shipping and tax lines, and then adds a card or modifies a
 * reserved order; SaveTransactionWithRetry retries once after an expired subscription. Methods
 * that touch data usually first check the State configuration setting through isFine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Protocols;
using log4net;
using AcoSDK;
using System.Text;
using System.Configuration;
using System.Threading;

namespace Acomba_wrapper

{
    /// <summary>
    /// SOAP endpoint class. ASP.NET creates a new instance for each request, so the instance header
    /// field below belongs to one call, while LOG and lockObject are static and shared by every
    /// request in the process.
    /// </summary>
    [WebService(Namespace = "http://acomba.integration.example")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class AcombaWebService : System.Web.Services.WebService
    {

        /// <summary>
        /// Out-direction SOAP header whose value is serialized into the reply; every web method
        /// writes the executing assembly's version into it as its first statement.
        /// </summary>
        public AcombaSoapHeader acombaSoapHeader = new AcombaSoapHeader();

        /// <summary>
        /// One logger for the whole class; inside long scans, debug messages are usually guarded by
        /// LOG.IsDebugEnabled so the strings are only built when they will be written.
        /// </summary>
        private static readonly ILog LOG = LogManager.GetLogger(typeof(AcombaWebService));

        /// <summary>
        /// Static monitor that serializes all web methods of the process. C# monitors are
        /// re-entrant, which is what lets GetTaxConfigs call GetTaxConfigsByModifiedDate while it
        /// already holds this lock.
        /// </summary>
        private static readonly object lockObject = new object();

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public AcombaResponse CreateCustomer(Customer customer)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            AcombaResponse response = new AcombaResponse();
            // Everything that touches the SDK runs under the shared lock, and the customer card
            // object is created inside it, so the number reservation and its release in the
            // finally stay within one locked section.
            lock (lockObject)
            {
                // Created before the try so the finally block can call FreeCardNumber on it on
                // every path, even when a check throws before ReserveCardNumber has run.
                CustomerClass acoCustomer = new CustomerClass();
                try
                {
                    // Login comes before the State check so the Logout in the finally always has a
                    // matching Login; a non-empty State setting aborts the call with that text as
                    // the exception message.
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    // A null customer returns null instead of a response object; because the
                    // return is inside the try, the finally still frees the card number and logs
                    // out.
                    if (customer == null)
                    {
                        return null;
                    }

                    LOG.Info("CreateCustomer: " + customer.ToString());

                    // Duplicate check: innerGetCustomer gives null only when the number lookup
                    // reports NOT_FOUND, so an existing number stops creation here, and any other
                    // lookup status throws from GetAcoCustomerByNumber before anything is written.
                    Customer dbCustomer = innerGetCustomer(customer.number);
                    if (dbCustomer != null)
                    {
                        throw new Exception("Un client existe déjà avec ce numéro");
                    }

                    // A tax group card position of 0 skips validation and is stored as 0; a
                    // positive position must open with GetCard or creation fails, and FreeCard
                    // releases the group card only after a successful read.
                    if (customer.taxCp > 0)
                    {
                        TaxGroup acoTaxGroup = new TaxGroupClass();
                        if (acoTaxGroup.GetCard(customer.taxCp) != AcombaStatus.SUCCESS)
                        {
                            throw new Exception("Création du client - le groupe de taxe est invalide.");
                        }
                        acoTaxGroup.FreeCard();
                    }

                    // BlankCard and BlankKey reset both the card buffer and the key buffer of the
                    // object, so the fields written below are the only values the new record
                    // starts from.
                    acoCustomer.BlankCard();
                    acoCustomer.BlankKey();

                    // Obligatoire
                    acoCustomer.CuName = customer.label;
                    acoCustomer.CuNumber = customer.number;
                    // GetAcoCustomerByNumber finds customers through PKey_CuNumber with FindKey on
                    // key 1, so the primary key must carry the same number as the card field for
                    // the new customer to be found later.
                    acoCustomer.PKey_CuNumber = customer.number;

                    // Optionnel

                    acoCustomer.CuCareOf = customer.contact;
                    acoCustomer.CuAddress = customer.address;
                    acoCustomer.CuCity = customer.city;
                    acoCustomer.CuPostalCode = customer.postalCode;
                    acoCustomer.CuProvince = customer.province;
                    acoCustomer.CuISOCountryCode = customer.isoCountry;
                    // New customers are created active and allowed to take orders; CuShowComment
                    // is set to 1 only when showComment is true and otherwise keeps its blanked
                    // value.
                    acoCustomer.CuActive = 1;
                    // Phone number, extension and description are written per slot: Ph_Min takes
                    // the main phone, Ph_User1 and Ph_User2 the two user phones, and Ph_Fax the
                    // fax; toCustomer reads the same four slots back.
                    acoCustomer.set_CuEMail(EMailType.EMail_Min, customer.email);
                    acoCustomer.set_CuPhoneNumber(PhoneType.Ph_Min, customer.phoneMain);
                    acoCustomer.set_CuPhoneNumber(PhoneType.Ph_User1, customer.phoneUser1);
                    acoCustomer.set_CuPhoneNumber(PhoneType.Ph_User2, customer.phoneUser2);
                    acoCustomer.set_CuPhoneNumber(PhoneType.Ph_Fax, customer.fax);
                    acoCustomer.set_CuPhoneExtention(PhoneType.Ph_Min, customer.phoneMainExt);
                    acoCustomer.set_CuPhoneExtention(PhoneType.Ph_User1, customer.phoneUser1Ext);
                    acoCustomer.set_CuPhoneExtention(PhoneType.Ph_User2, customer.phoneUser2Ext);
                    acoCustomer.set_CuPhoneExtention(PhoneType.Ph_Fax, customer.faxExt);
                    acoCustomer.set_CuPhoneDescription(PhoneType.Ph_Min, customer.phoneMainDesc);
                    acoCustomer.set_CuPhoneDescription(PhoneType.Ph_User1, customer.phoneUser1Desc);
                    acoCustomer.set_CuPhoneDescription(PhoneType.Ph_User2, customer.phoneUser2Desc);
                    acoCustomer.set_CuPhoneDescription(PhoneType.Ph_Fax, customer.faxDesc);
                    acoCustomer.CuLanguage = customer.language;
                    acoCustomer.CuTaxGroupCP = customer.taxCp;
                    acoCustomer.CuComment = customer.comment;
                    if (customer.showComment)
                        acoCustomer.CuShowComment = 1;
                    acoCustomer.CuOrderAllowed = 1;
                    // A rebate is not written to the card: a positive value only logs a warning
                    // and adds code 102 with an empty detail, and the response still reports the
                    // card if AddCard succeeds.
                    if (customer.rebate > 0)
                    {
                        LOG.Warn("Rabais client non géré lors de la synchronisation des factures avec un nouveau client.");
                        response.warnings.Add(new CustomError("102", ""));
                    }

                    // Territory, payment term and salesman numbers arrive as strings. One that
                    // parses as an integer is stored on the card and then looked up, and a lookup
                    // miss only adds warning 101 naming the field; one that does not parse is not
                    // stored and adds the same warning. For example territory "12" with no
                    // territory 12 on file is still saved as 12 with a warning.
                    if (customer.territory != null)
                    {
                        int number;
                        if (Int32.TryParse(customer.territory.number, out number))
                        {
                            acoCustomer.CuTerritoryNumber = number;
                            try
                            {
                                // Called only to test that the territory exists; the description
                                // is discarded and KeyNotFoundException is the signal for an
                                // unknown territory.
                                getTerritoryDescription(number);
                            }
                            catch(KeyNotFoundException)
                            {
                                response.warnings.Add(new CustomError("101", "territory"));
                            }
                        }
                        else
                        {
                            response.warnings.Add(new CustomError("101", "territory"));
                        }
                    }

                    // Project numbers are strings and are stored without parsing; only the lookup
                    // by number decides whether warning 101 for project is added.
                    if (customer.project != null)
                    {
                        acoCustomer.CuProjectNumber = customer.project.number;
                        try
                        {
                            getProjectDescriptionByNumber(customer.project.number);
                        }
                        catch (KeyNotFoundException)
                        {
                            response.warnings.Add(new CustomError("101", "project"));
                        }
                    }
                    if (customer.paymentTerm != null)
                    {
                        int number;
                        if (Int32.TryParse(customer.paymentTerm.number, out number))
                        {
                            acoCustomer.CuTermNumber = number;
                            try
                            {
                                // getPaymentTermDescriptionByNumber returns an empty string for 0
                                // without a lookup, so a payment term "0" is stored as 0 with no
                                // warning.
                                getPaymentTermDescriptionByNumber(number);
                            }
                            catch (KeyNotFoundException)
                            {
                                response.warnings.Add(new CustomError("101", "paymentTerm"));
                            }
                        }
                        else
                        {
                            response.warnings.Add(new CustomError("101", "paymentTerm"));
                        }
                    }
                    if (customer.salesman != null)
                    {
                        int number;
                        if (Int32.TryParse(customer.salesman.number, out number))
                        {
                            acoCustomer.CuSalesRepNumber = number;
                            try
                            {
                                getSalesRepName(number);
                            }
                            catch (KeyNotFoundException)
                            {
                                response.warnings.Add(new CustomError("101", "salesman"));
                            }
                        }
                        else
                        {
                            response.warnings.Add(new CustomError("101", "salesman"));
                        }
                    }

                    // A card number is reserved before AddCard; FreeCardNumber in the finally
                    // releases the reservation on every path, including checks that throw before
                    // this point.
                    acoCustomer.ReserveCardNumber();
                    int result = acoCustomer.AddCard();

                    // On success the new card position and both number fields are returned as
                    // entries named cp, number and pknumber; a caller that keeps cp can later send
                    // it as a customer cp on a transaction, which SaveTransaction turns back into
                    // the number on file.
                    if (result == AcombaStatus.SUCCESS)
                    {
                        response.extrasInfos.Add(new Entry("cp", acoCustomer.CardPos.ToString()));
                        response.extrasInfos.Add(new Entry("number", acoCustomer.CuNumber));
                        response.extrasInfos.Add(new Entry("pknumber", acoCustomer.PKey_CuNumber));
                        LOG.Info(String.Format("Client créé: {0}", acoCustomer.CardPos.ToString()));
                    }
                    else
                    {
                        // An SDK failure from AddCard is not thrown: it goes back in
                        // response.exception with the engine's message, and the warnings gathered
                        // before it stay in the response.
                        response.exception = "Erreur : " + Global.acomba.GetErrorMessage(result);
                        LOG.Error(String.Format("Erreur : ${0}", Global.acomba.GetErrorMessage(result)));
                        acoCustomer.FreeCardNumber();
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including the State and validation errors above, is logged
                    // and rethrown so the caller receives a SOAP fault; the finally still frees
                    // the reservation and logs out.
                    LOG.Error("Error : " + e.ToString());
                    throw e;
                }
                finally
                {
                    acoCustomer.FreeCardNumber();
                    Global.Logout();
                }
            }

            // Reached after the lock and the session are released; the null-customer path never
            // gets here because it returned inside the try.
            return response;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public Customer GetCustomer(string search)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Returns null when no customer has exactly this number; lookup statuses other than
            // NOT_FOUND become exceptions, which leave after the finally has logged out.
            lock (lockObject)
            {
                Customer customer = null;
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    // search is matched as a full customer number on the primary key, not as a
                    // name or a fragment.
                    customer = innerGetCustomer(search);
                }
                finally
                {
                    Global.Logout();
                }

                return customer;
            }
        }

        /// <summary>
        /// Loads a customer by number and, when its card names a bill-to customer (CuInvoicedToCP
        /// above 0), loads that one by card position into invoicedTo. Only one level is followed,
        /// because the bill-to card is converted with toCustomer and not with this method; a
        /// bill-to card that reports NOT_FOUND leaves invoicedTo null.
        /// </summary>
        private Customer innerGetCustomer(string search)
        {
            CustomerClass acoCustomer = GetAcoCustomerByNumber(search);
            Customer customer = toCustomer(acoCustomer);

            // The null test also keeps the dereference safe, since toCustomer turns a null card
            // into a null Customer and the number may not exist.
            if (acoCustomer != null && acoCustomer.CuInvoicedToCP > 0)
                customer.invoicedTo = toCustomer(GetAcoCustomerByCP(acoCustomer.CuInvoicedToCP));

            return customer;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Customer> GetCustomersByModifiedTime(DateTime dateModified, int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                List<Customer> customers = null;
                try
                {
                    Global.Login();
                    // The window is widened by five minutes so records saved just before the
                    // previous sync are picked up again. Callers may receive a record twice.
                    // DateTime.MinValue, which cannot go back five minutes, stays as it is.
                    if (dateModified != DateTime.MinValue)
                        dateModified = dateModified.AddMinutes(-5);
                    // search is null here, so only the modification time filters the scan;
                    // InnerGetCustomers still leaves out inactive customers.
                    customers = InnerGetCustomers(dateModified, null, offset, limit);
                }
                finally
                {
                    Global.Logout();
                }

                return customers;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Customer> GetCustomers(string search, int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                List<Customer> customers;

                try
                {
                    Global.Login();
                    // DateTime.MinValue switches the time filter off, so only the name filter
                    // applies: customers whose name equals search, ignoring case, or every active
                    // customer when search is empty.
                    customers = InnerGetCustomers(DateTime.MinValue, search, offset, limit);
                }
                finally
                {
                    Global.Logout();
                }

                return customers;
            }
        }

        /// <summary>
        /// Walks every customer in the order of key 1 and keeps active ones that pass both filters;
        /// offset is the number of matching customers to skip and limit caps the result.
        /// offsetIndex starts at 1, so with offset 2 and limit 3 the first two matches are skipped
        /// and matches 3 to 5 are returned. A limit of 0 or less never equals the count, so every
        /// match after the offset is returned.
        /// </summary>
        private List<Customer> InnerGetCustomers(DateTime dateModified, string search, int offset, int limit)
        {
            if (!isFine())
                throw new Exception(ConfigurationManager.AppSettings["State"]);


            CustomerClass acoCustomer = new CustomerClass();
            acoCustomer.BlankKey();
            acoCustomer.FirstKey(1, true);

            List<Customer> customers = new List<Customer>();
            // True while more records remain; a failing NextKey turns it false.
            bool moreRecords = true;
            int offsetIndex = 1;
            while (moreRecords)
            {
                // All three filters must hold: the card is active, the time filter is off
                // (MinValue) or CuTimeModified is at or after the date, and search is empty or
                // equals CuName ignoring case. Matching is on the whole name, so "north store"
                // matches "North Store" but not "North Store Ltd".
                if (acoCustomer.CuActive != 0
                    && (dateModified.Equals(DateTime.MinValue) || acoCustomer.CuTimeModified >= dateModified)
                    && (string.IsNullOrEmpty(search) || (acoCustomer.CuName != null && acoCustomer.CuName.ToLower().Equals(search.ToLower()))))
                {
                    // offsetIndex counts every customer that passed the filters, including those
                    // the character check below leaves out, so skipped and dropped records both
                    // use up the offset.
                    if (offsetIndex > offset)
                    {
                        try
                        {
                            // A customer is left out, with a warning, when
                            // Utils.CleanInvalidXmlChars changes the length of its number or of
                            // its name; such records are skipped rather than returned with an
                            // altered number or name.
                            if (acoCustomer.CuNumber.Length != Utils.CleanInvalidXmlChars(acoCustomer.CuNumber).Length)
                            {
                                LOG.Warn("Invalid customer number " + acoCustomer.CuNumber);
                            }
                            else if (acoCustomer.CuName != null && acoCustomer.CuName.Length != Utils.CleanInvalidXmlChars(acoCustomer.CuName).Length)
                            {
                                LOG.Warn("Invalid customer name " + acoCustomer.CuName);
                            }
                            else
                            {
                                Customer customer = toCustomer(acoCustomer);
                                if (LOG.IsDebugEnabled)
                                    LOG.Debug("Customer = " + customer.ToString());
                                customers.Add(customer);
                                // The scan returns as soon as the page is full, so the records
                                // after it are never read.
                                if (customers.Count == limit)
                                    return customers;
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed conversion aborts the whole page: the customers collected
                            // so far are not returned and the exception reaches the caller.
                            LOG.Error("Problem reading customers", e);
                            throw e;
                        }
                    }

                    offsetIndex++;
                }

                // Any status other than SUCCESS from NextKey ends the scan, and the customers
                // collected so far are returned.
                if (acoCustomer.NextKey(1, true) != AcombaStatus.SUCCESS)
                {
                    moreRecords = false;
                }
            }

            return customers;
        }

        /// <summary>
        /// Copies a customer card into a Customer, passing text fields through
        /// Utils.CleanInvalidXmlChars; a null card gives null. Related data needs extra SDK reads:
        /// the customer control card when no tax group is set, the territory, project, payment term
        /// and salesman descriptions, and the discount card for the rebate. Any failure is logged
        /// and rethrown.
        /// </summary>
        private Customer toCustomer(CustomerClass acoCustomer)
        {
            if (acoCustomer == null)
                return null;

            Customer customer = new Customer();
            try
            {
                customer.cp = acoCustomer.CardPos;
                customer.unique = acoCustomer.CuUnique;
                customer.label = Utils.CleanInvalidXmlChars(acoCustomer.CuName);
                customer.number = Utils.CleanInvalidXmlChars(acoCustomer.CuNumber);
                customer.contact = Utils.CleanInvalidXmlChars(acoCustomer.CuCareOf);
                customer.address = Utils.CleanInvalidXmlChars(acoCustomer.CuAddress);
                customer.city = Utils.CleanInvalidXmlChars(acoCustomer.CuCity);
                customer.postalCode = Utils.CleanInvalidXmlChars(acoCustomer.CuPostalCode);
                customer.province = Utils.CleanInvalidXmlChars(acoCustomer.CuProvince);
                customer.isoCountry = Utils.CleanInvalidXmlChars(acoCustomer.CuISOCountryCode);
                customer.email = Utils.CleanInvalidXmlChars(acoCustomer.get_CuEMail(EMailType.EMail_Min));
                customer.phoneMain = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneNumber(PhoneType.Ph_Min));
                customer.fax = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneNumber(PhoneType.Ph_Fax));
                customer.phoneUser1 = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneNumber(PhoneType.Ph_User1));
                customer.phoneUser2 = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneNumber(PhoneType.Ph_User2));
                customer.phoneMainDesc = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneDescription(PhoneType.Ph_Min));
                customer.faxDesc = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneDescription(PhoneType.Ph_Fax));
                customer.phoneUser1Desc = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneDescription(PhoneType.Ph_User1));
                customer.phoneUser2Desc = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneDescription(PhoneType.Ph_User2));
                customer.phoneMainExt = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneExtention(PhoneType.Ph_Min));
                customer.faxExt = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneExtention(PhoneType.Ph_Fax));
                customer.phoneUser1Ext = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneExtention(PhoneType.Ph_User1));
                customer.phoneUser2Ext = Utils.CleanInvalidXmlChars(acoCustomer.get_CuPhoneExtention(PhoneType.Ph_User2));
                customer.language = acoCustomer.CuLanguage;
                customer.taxCp = acoCustomer.CuTaxGroupCP;
                // A customer without its own tax group (0) takes the group read from the customer
                // control card at position 1, indexed by the customer's CuReceivable value; that
                // value replaces taxCp in the result only, not on the card.
                if (customer.taxCp == 0)
                {
                    LOG.Debug("acoCustomer.CuReceivable = " + acoCustomer.CuReceivable);
                    ControlCustomer arCtrl_Customer = new ControlCustomerClass();
                    arCtrl_Customer.GetCard(1);
                    int taxGroupCP = arCtrl_Customer[acoCustomer.CuReceivable];
                    LOG.Debug("taxGroupCP = " + taxGroupCP);
                    customer.taxCp = taxGroupCP;
                }
                customer.comment = Utils.CleanInvalidXmlChars(acoCustomer.CuComment);
                customer.showComment = acoCustomer.CuShowComment != 0;
                // A territory or salesman that CreateCustomer stored with a 101 warning is unknown to
                // the engine: it is read with its number and an empty description.
                if(acoCustomer.CuTerritoryNumber>0)
                {
                    try
                    {
                        customer.territory = new Property(acoCustomer.CuTerritoryNumber, Utils.CleanInvalidXmlChars(getTerritoryDescription(acoCustomer.CuTerritoryNumber)));
                    }
                    catch (KeyNotFoundException)
                    {
                        customer.territory = new Property(acoCustomer.CuTerritoryNumber, "");
                    }
                }
                // Project and payment term descriptions are looked up by card position through
                // helpers that return an empty string when the card cannot be read, so no catch is
                // needed for them.
                if(!string.IsNullOrWhiteSpace(acoCustomer.CuProjectNumber))
                    customer.project = new Property(acoCustomer.CuProjectNumber, Utils.CleanInvalidXmlChars(getProjectDescription(acoCustomer.CuProjectCP)));
                if (acoCustomer.CuTermNumber > 0)
                    customer.paymentTerm = new Property(acoCustomer.CuTermNumber, Utils.CleanInvalidXmlChars(getPaymentTermDescriptionByCP(acoCustomer.CuTermCP)));
                if (acoCustomer.CuSalesRepNumber > 0)
                {
                    try
                    {
                        customer.salesman = new Property(acoCustomer.CuSalesRepNumber, Utils.CleanInvalidXmlChars(getSalesRepName(acoCustomer.CuSalesRepNumber)));
                    }
                    catch (KeyNotFoundException)
                    {
                        customer.salesman = new Property(acoCustomer.CuSalesRepNumber, "");
                    }
                }

                // rebate stays 0 unless discounts are allowed and a discount number is set; the
                // discount card's value at index 0 is divided by 10000, so a stored 2500 gives
                // 0.25.
                customer.rebate = 0;
                if (acoCustomer.CuDiscountAllowed != 0 && acoCustomer.CuDiscountNumber != 0)
                {
                    DiscountClass acoDiscount = GetAcoDiscountByNumber(acoCustomer.CuDiscountNumber);
                    customer.rebate = acoDiscount[0]/10000f;
                }
            }
            catch (Exception e)
            {
                LOG.Error("Unable to convert customer", e);
                throw e;
            }

            return customer;
        }

        /// <summary>
        /// Looks a territory up by primary key and returns its description, or an empty string when
        /// the description is null; a failed lookup throws KeyNotFoundException, which callers use
        /// to mean an unknown territory.
        /// </summary>
        private string getTerritoryDescription(int number)
        {
            string name="";
            TerritoryClass terr = new TerritoryClass();
            terr.PKey_TeNumber = number;
            int error = terr.GetFromPrimaryKey();
            if (error == AcombaStatus.SUCCESS)
                name = terr.TeDescription;
            else
                throw new KeyNotFoundException();
            return name!=null ? name : "";
        }

        /// <summary>
        /// Same contract as getTerritoryDescription for sales representatives: the name on success,
        /// an empty string for a null name, and KeyNotFoundException on any status other than
        /// SUCCESS.
        /// </summary>
        private string getSalesRepName(int number)
        {
            string name = "";
            SalesRepClass rep = new SalesRepClass();
            rep.PKey_SRNumber = number;
            int error = rep.GetFromPrimaryKey();
            if (error == AcombaStatus.SUCCESS)
                name = rep.SRName;
            else
                throw new KeyNotFoundException();
            return name != null ? name : "";
        }

        /// <summary>
        /// Reads a payment term by card position and never throws for a missing card: a failed
        /// GetCard simply yields an empty string, and FreeCard runs on both paths.
        /// </summary>
        private string getPaymentTermDescriptionByCP(int cp)
        {
            string name = "";
            CustomerTermClass term = new CustomerTermClass();
            int error = term.GetCard(cp);
            if (error == AcombaStatus.SUCCESS)
                name = term.CTDescription;
            term.FreeCard();
            return name != null ? name : "";
        }

        /// <summary>
        /// Lookup by number used for validation: 0 means no term and returns an empty string
        /// without touching the SDK, while any failed lookup throws KeyNotFoundException with the
        /// number in its message.
        /// </summary>
        private string getPaymentTermDescriptionByNumber(int number)
        {
            if (number == 0) return "";
            string name = "";
            CustomerTermClass term = new CustomerTermClass();
            term.PKey_CTNumber = number;
            int error = term.GetFromPrimaryKey();
            if (error == AcombaStatus.SUCCESS)
                name = term.CTDescription;
            else throw new KeyNotFoundException(number + " not found ");
            term.FreeCard();
            return name != null ? name : "";
        }

        /// <summary>
        /// Description of a project by card position; any failed GetCard returns an empty string
        /// instead of throwing.
        /// </summary>
        private string getProjectDescription(int cp)
        {
            string name = "";
            ProjectClass proj = new ProjectClass();
            int error = proj.GetCard(cp);
            if (error == AcombaStatus.SUCCESS)
                name = proj.PrDescription;
            return name != null ? name : "";
        }

        /// <summary>
        /// Lookup by project number: a failed primary key lookup throws KeyNotFoundException, which
        /// CreateCustomer turns into warning 101 for project.
        /// </summary>
        private string getProjectDescriptionByNumber(string number)
        {
            string name = "";
            ProjectClass proj = new ProjectClass();
            proj.PKey_PrNumber = number;
            int error = proj.GetFromPrimaryKey();
            if (error == AcombaStatus.SUCCESS)
                name = proj.PrDescription;
            else
                throw new KeyNotFoundException();
            return name != null ? name : "";
        }

        /// <summary>
        /// Returns the card position of the customer found through key 1 on its number, or 0 when
        /// FindKey returns anything but SUCCESS, so 0 stands for not found and for any error alike.
        /// </summary>
        private int GetCustomerCardPos(string numero)
        {
            CustomerClass arCust = new CustomerClass();
            arCust.PKey_CuNumber = numero;
            if (arCust.FindKey(1, true) == AcombaStatus.SUCCESS)
                return arCust.Key_CuCardPos;
            else
                return 0;
        }

        /// <summary>
        /// Lists the numbers of inactive customers modified at or after the date, or of every
        /// inactive customer when the date is DateTime.MinValue. The number comes from the primary
        /// key field and is passed through CleanInvalidXmlChars; there is no paging.
        /// </summary>
        protected List<string> GetDisabledCustomers(DateTime dateModifiedSince)
        {
            if (!isFine())
                throw new Exception(ConfigurationManager.AppSettings["State"]);

            CustomerClass acoCustomer = new CustomerClass();
            acoCustomer.BlankKey();
            acoCustomer.FirstKey(1, true);

            List<string> disabledCustomersNumber = new List<string>();
            // The do/while reads the record FirstKey positioned on before the first NextKey, and
            // the scan ends at the first NextKey that does not return SUCCESS.
            do
            {
                if (acoCustomer.CuActive == 0
                        && (dateModifiedSince == DateTime.MinValue || acoCustomer.CuTimeModified >= dateModifiedSince))
                {
                    disabledCustomersNumber.Add( Utils.CleanInvalidXmlChars(acoCustomer.PKey_CuNumber));
                }
            } while (acoCustomer.NextKey(1, true) == AcombaStatus.SUCCESS);
            return disabledCustomersNumber;
        }


        /// <summary>
        /// Returns null for card position 0 and throws when the card cannot be read, so a positive
        /// cp sent by a caller must exist. SaveTransaction uses it to replace the customer number
        /// it was given with the one on file; the card is freed after its number is copied.
        /// </summary>
        private string GetAcoCustomerNumberByCP(int cp)
        {
            LOG.Debug("GetAcoCustomerNumberByCP(" + cp + ")");
            if (cp == 0)
                return null;

            CustomerClass acoCustomer = new CustomerClass();
            int error = acoCustomer.GetCard(cp);
            if (error != AcombaStatus.SUCCESS)
                throw new Exception("Client introuvable");
            LOG.Debug("Client trouvé: " + acoCustomer.CuNumber);
            string ret = acoCustomer.CuNumber;
            acoCustomer.FreeCard();
            return ret;
        }

        /// <summary>
        /// NOT_FOUND is treated as "not found" and returns null. Any other failure status throws
        /// with the SDK's message.
        /// </summary>
        private CustomerClass GetAcoCustomerByNumber(string search)
        {
            LOG.Info("GetAcoCustomerByNumber(" + search + ")");
            int error;
            CustomerClass acoCustomer = new CustomerClass();

            // FindKey on key 1 searches for the number placed in PKey_CuNumber; on success the
            // same object holds the found card, which callers keep reading fields from.
            acoCustomer.PKey_CuNumber = search;
            error = acoCustomer.FindKey(1, true);
            if (error == AcombaStatus.SUCCESS)
            {
                LOG.Info(string.Format("customer {0} found : {1} - {2} - {3}", search, acoCustomer.CardPos, acoCustomer.CuNumber, acoCustomer.CuName));
                return acoCustomer;
            }
            else if (error == AcombaStatus.NOT_FOUND)
            {
                LOG.Info("customer " + search + " NOT found");
                return null;
            }
            else
                throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
        }

        /// <summary>
        /// Same convention as the lookup by number: NOT_FOUND returns null, and any other failure
        /// throws.
        /// </summary>
        private CustomerClass GetAcoCustomerByCP(int cp)
        {
            int error;
            CustomerClass acoCustomer = new CustomerClass();

            // GetCard reads directly by card position, so no key has to be prepared as in the
            // lookup by number.
            error = acoCustomer.GetCard(cp);
            if (error == AcombaStatus.SUCCESS)
            {
                return acoCustomer;
            }
            else if (error == AcombaStatus.NOT_FOUND)
                return null;
            else
                throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
        }

        /// <summary>
        /// Same status convention as the customer lookups: the positioned card on SUCCESS, null on
        /// NOT_FOUND, and an exception with the engine's message for any other status.
        /// </summary>
        private DiscountClass GetAcoDiscountByNumber(int search)
        {
            LOG.Debug("GetAcoDiscountByNumber(" + search + ")");
            int error;
            DiscountClass acoDiscount = new DiscountClass();

            acoDiscount.PKey_DiNumber = search;
            error = acoDiscount.FindKey(1, true);
            if (error == AcombaStatus.SUCCESS)
            {
                LOG.Debug("Discount " + search + " found");
                return acoDiscount;
            }
            else if (error == AcombaStatus.NOT_FOUND)
            {
                LOG.Debug("Discount " + search + " NOT found");
                return null;
            }
            else
                throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
        }

        /// <summary>
        /// Scans all discounts and compares DiDescription with the search using ==, an exact and
        /// case-sensitive match; the object is returned positioned on the first match. When nothing
        /// matches, the scan ends past the last record and null is returned.
        /// </summary>
        private DiscountClass GetAcoDiscountByDescription(string search)
        {
            LOG.Debug("GetAcoDiscountByDescription(" + search + ")");
            DiscountClass acoDiscount = new DiscountClass();

            acoDiscount.BlankKey();
            acoDiscount.FirstKey(1, true);
            bool found = false;
            do
            {
                if (search == acoDiscount.DiDescription)
                {
                    found = true;
                    break;
                }
            } while (acoDiscount.NextKey(1, true) == AcombaStatus.SUCCESS);

            if (found)
            {
                LOG.Info("Discount " + acoDiscount.DiDescription + " found");
                return acoDiscount;
            }
            else
            {
                LOG.Info("Discount " + search + " NOT found");
                return null;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public Product GetProduct(string search, string language)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                Product product = null;
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    // search is a product number matched exactly; language decides which
                    // description slot becomes labelFR, labelEN and labelES in setProductLabels.
                    product = innerGetProduct(search, language);
                }
                finally
                {
                    Global.Logout();
                }

                return product;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Product> GetProductsByModifiedDate(DateTime dateModifiedSince, int offset, int limit, string language)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                List<Product> products = new List<Product>();
                try
                {
                    Global.Login();

                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    // Widened by five minutes like the customer sync; MinValue is left as is and,
                    // being the smallest date, lets every active product through the filter below.
                    if (dateModifiedSince != DateTime.MinValue)
                        dateModifiedSince = dateModifiedSince.AddMinutes(-5);

                    ProductClass acoProduct = new ProductClass();
                    acoProduct.BlankKey();
                    int error = acoProduct.FirstKey(1, true);
                    // offsetIndex starts at 0 and is compared with >=, which skips as many matches
                    // as the other scans that start at 1 and compare with >: offset 2 skips
                    // matches 0 and 1 here.
                    int offsetIndex = 0;

                    // The loop runs on FirstKey's status, so an empty product table gives an empty
                    // list.
                    while (error == AcombaStatus.SUCCESS)
                    {
                        if (acoProduct.PrActive != 0)
                        {
                            // Only active products modified at or after the date count toward the
                            // offset; inactive ones are neither counted nor returned.
                            if (dateModifiedSince <= acoProduct.PrTimeModified)
                            {
                                if (offsetIndex >= offset)
                                {
                                    // Each added product also triggers the reads toProduct makes
                                    // for related products, product items, the tax exception and
                                    // the versioned product card.
                                    products.Add(toProduct(acoProduct, language));
                                    if (products.Count == limit)
                                        return products;
                                }
                                offsetIndex++;
                            }
                        }

                        error = acoProduct.NextKey(1, true);
                    }
                }
                finally
                {
                    Global.Logout();
                }

                return products;
            }
        }

        /// <summary>
        /// Get all products that matches the search. If null, all products
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Product> GetProducts(string search, int offset, int limit, string language)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            List<Product> retour = new List<Product>();

            lock (lockObject)
            {
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    ProductClass acoProduct = new ProductClass();
                    acoProduct.BlankKey();
                    acoProduct.FirstKey(1, true);

                    if (LOG.IsDebugEnabled)
                    {
                        LOG.Debug("GetProducts(search:[" + search + "], offset:" + offset + ", limit:" + limit + ", language:[" + language + "])");
                    }

                    // offsetIndex starts at 1 and advances only for active products that match the
                    // search, so offset is the number of matching products to skip.
                    int offsetIndex = 1;
                    do
                    {
                        // The else branch is reached by inactive products and by active products
                        // that do not match the search; both are logged with the same message.
                        if (acoProduct.PrActive != 0 && isProductMatchSearch(acoProduct, search))
                        {
                            if (offsetIndex > offset)
                            {
                                retour.Add(toProduct(acoProduct, language));
                                // A limit of 0 or less never equals the count, so every matching
                                // product after the offset is returned.
                                if (retour.Count == limit)
                                    return retour;
                            }
                            else
                            {
                                if (LOG.IsDebugEnabled)
                                    LOG.Debug(string.Format("{0}/{1} ===> Skipping product : {2} - {3}", offsetIndex, offset, acoProduct.PKey_PrNumber, acoProduct.get_PrDescription(1)));
                            }
                            offsetIndex++;
                        }
                        else
                        {
                            if (LOG.IsDebugEnabled)
                                LOG.Debug(string.Format("Skipping INACTIVE product : {0} - {1}",  acoProduct.PKey_PrNumber, acoProduct.get_PrDescription(1)));                            
                        }
                        if (LOG.IsDebugEnabled)
                            LOG.Debug("acoProduct.NextKey(1, true)");
                    }
                    while (acoProduct.NextKey(1, true) == AcombaStatus.SUCCESS);
                }
                finally
                {
                    Global.Logout();
                }
            }

            // retour is declared outside the lock; a full page returns from inside the try, after
            // the finally has logged out, and a short page arrives here.
            return retour;
        }

        /// <summary>
        /// An empty or null search matches every product. Otherwise the search must be a
        /// case-sensitive substring of description slot 1, 2 or 3 or of the product number; "blue"
        /// matches "Dark blue pen" but not "Blue pen".
        /// </summary>
        private bool isProductMatchSearch(ProductClass acoProduct, string search)
        {
            if (string.IsNullOrEmpty(search))
                return true;

            return (acoProduct.get_PrDescription(1) != null && acoProduct.get_PrDescription(1).Contains(search))
                || (acoProduct.get_PrDescription(2) != null && acoProduct.get_PrDescription(2).Contains(search))
                || (acoProduct.get_PrDescription(3) != null && acoProduct.get_PrDescription(3).Contains(search))
                || (acoProduct.PKey_PrNumber.Contains(search));
        }


        /// <summary>
        /// Finds a product by exact number and converts it; a missing product gives null because
        /// toProduct passes null through, while other lookup statuses throw. GetRelatedProducts
        /// calls back into this method for each component, so conversion recurses through component
        /// products.
        /// </summary>
        private Product innerGetProduct(string search, string language)
        {
            if (LOG.IsDebugEnabled)
                LOG.Debug(String.Format("innerGetProduct({0}, {1})", search, language));
            return toProduct(GetAcoProductByNumber(search), language);
        }

        /// <summary>
        /// Numbers of inactive products modified at or after the date, or of every inactive product
        /// for DateTime.MinValue; unlike the customer variant the number is taken from the primary
        /// key without CleanInvalidXmlChars.
        /// </summary>
        protected List<string> GetDisabledProducts(DateTime dateModifiedSince)
        {
            if (!isFine())
                throw new Exception(ConfigurationManager.AppSettings["State"]);

            ProductClass acoProduct = new ProductClass();
            acoProduct.BlankKey();
            acoProduct.FirstKey(1, true);

            List<string> disabledProductsNumber = new List<string>();
            do
            {
                if ((acoProduct.PrActive == 0) && (dateModifiedSince == DateTime.MinValue || dateModifiedSince <= acoProduct.PrTimeModified))
                {
                    disabledProductsNumber.Add(acoProduct.PKey_PrNumber);
                }
            } while (acoProduct.NextKey(1, true) == AcombaStatus.SUCCESS);
            return disabledProductsNumber;
        }


        /// <summary>
        /// Builds a Product from a product card: fields are copied from the base card, labels are
        /// chosen by language, suppliers, the tax exception and taxability are added, and fields
        /// that exist only on later card versions are read from a Product033 or Product022 card at
        /// the same position. description and comments both come from PrComments.
        /// </summary>
        private Product toProduct(ProductClass acoProduct, string language)
        {
            Product product;
            if (acoProduct == null)
                return null;

            if (LOG.IsDebugEnabled)
            {
                LOG.Debug(String.Format("toProduct({0}, {1})", acoProduct.PrNumber, language));
            }

            // The object initializer runs in written order, so GetRelatedProducts and
            // GetProductItems do their own SDK reads before the remaining fields are copied; price
            // is the card's selling price at (0, 1).
            product = new Product
                      {
                          cp = acoProduct.CardPos,
                          code= acoProduct.PKey_PrNumber,
                          description = Utils.CleanInvalidXmlChars(acoProduct.PrComments),
                          price = acoProduct.get_PrSellingPrice(0,1),
                          relatedProducts = GetRelatedProducts(acoProduct.PrNumber, language),
                          productItems = GetProductItems(acoProduct, language),
                          productGroupCP = acoProduct.PrProductGroupCP,
                          qtyOnHand = acoProduct.PrQtyOnHand,
                          qtyOrdered = acoProduct.PrQtyOrdered,
                          qtyBidded = acoProduct.PrQtyBidded,
                          qtyReserved = acoProduct.PrQtyReserved,
                          qtyPurchasing = acoProduct.PrQtyPurchasing,
                          demoQty = acoProduct.PrDemoQty,
                          qtyUnderRepair = acoProduct.PrQtyUnderRepair,
                          productSegment = acoProduct.PrProductSegment != 0,
                          segmentCP = acoProduct.PrSegmentCP,
                          segmentNumber = acoProduct.PRSegmentNumber,
                          hasSerialNumber = acoProduct.PrHasSerialNumber != 0,
                          serialNumberRequired = acoProduct.PrSerialNumberRequired != 0,
                          longUnitCode = acoProduct.PrLongUnitCode,
                          unitCode = acoProduct.PrUnitCode,
                          location = acoProduct.PrLocation,
                          sortKey1 = Utils.CleanInvalidXmlChars(acoProduct[1]),
                          sortKey2 = Utils.CleanInvalidXmlChars(acoProduct[2]),
                          comments = Utils.CleanInvalidXmlChars(acoProduct.PrComments),
                          showComment = acoProduct.PrShowComment != 0,
                          printCommentInTransactions = acoProduct.PrPrintCommentInTransactions != 0,
                          lastCost = acoProduct.PrLastCost,
                          averageCost = acoProduct.PrAverageCost,
                          totalOnHand = acoProduct.PrTotalOnHand,
                          totalOrdered = acoProduct.PrTotalOrdered,
                          totalBidded = acoProduct.PrTotalBidded,
                          totalReserved = acoProduct.PrTotalReserved,
                          totalPurchasing = acoProduct.PrTotalPurchasing,
                          reorderPoint = acoProduct.PrReorderPoint,
                          maximumQty = acoProduct.PrMaximumQty,
                          productBoAllowed = acoProduct.PrProductBoAllowed != 0,
                          boAllowed = acoProduct.PrBoAllowed != 0,
                          delivery = acoProduct.PrDelivery,
                          forecastDate = acoProduct.PrForecastDate,
                          availableDate = acoProduct.PrAvailableDate,
                          status = acoProduct.PrStatus != 0,
                          unique = acoProduct.PrUnique,
                          used = acoProduct.PrUsed != 0,
                          uniqueUser = acoProduct.PrUniqueUser,
                          timeModified = acoProduct.PrTimeModified,
                          active = acoProduct.PrActive
                      };
            setProductLabels(acoProduct, product, language);

            // Supplier slots are read from 1 up to Product.MAX_SUPPLIER, and the first empty slot
            // (0) ends the list, so a supplier stored after a gap is not returned.
            for (int i = 1; i <= Product.MAX_SUPPLIER; i++)
            {
                int supplierCp = acoProduct.get_PrProductSuppliersCP(i);
                if (supplierCp == 0)
                    break;
                product.productSuppliersCP.Add(supplierCp);
            }

            // The tax exception's card position is kept only when the product has a readable
            // exception; taxable is true without an exception and otherwise true only if one of
            // the exception's taxes has a positive rate.
            TaxException taxException = GetTaxExceptionForProduct(acoProduct);
            if (taxException != null)
            {
                product.taxExceptionCP = taxException.cp;
            }
            product.taxable = IsTaxable(taxException);

            // Versions are tested from newest to oldest: version 33 or later reads Product033,
            // which also supplies hashing, and versions 22 to 32 read Product022; older versions
            // leave these fields at their defaults.
            if(Global.GetSDKVersion() >= 33)
            {
                // GetAcoProduct033ByCP and GetAcoProduct022ByCP throw when the card cannot be
                // read, which aborts the conversion of the whole product.
                Product033 acoProduct033 = GetAcoProduct033ByCP(acoProduct.CardPos);
                product.hashing = Utils.CleanInvalidXmlChars(acoProduct033.PrHashing);
                product.availableQty = acoProduct033.PrAvailableQty;
                product.taxesIncluded = acoProduct033.PrTaxesIncluded != 0;
                product.upc = acoProduct033.PrUPC;
                product.variableUPC = acoProduct033.PrVariableUPC != 0;
                product.totalAvailableQty = acoProduct033.PrTotalAvailableQty;
            }
            else if (Global.GetSDKVersion() >= 22)
            {
                Product022 acoProduct022 = GetAcoProduct022ByCP(acoProduct.CardPos);
                product.availableQty = acoProduct022.PrAvailableQty;
                product.taxesIncluded = acoProduct022.PrTaxesIncluded != 0;
                product.upc = acoProduct022.PrUPC;
                product.variableUPC = acoProduct022.PrVariableUPC != 0;
                product.totalAvailableQty = acoProduct022.PrTotalAvailableQty;
            }

            if (LOG.IsDebugEnabled)
                LOG.Debug("product = " + product.ToString());
            return product;
        }

        /// <summary>
        /// Description slots depend on the caller's language: for "fr" slot 1 becomes labelFR and
        /// slot 2 labelEN, for "en" the reverse, and any other value puts slot 1 in labelES and
        /// slot 3 in labelEN. Slot 2 is labelFR in every case but "fr". A null language throws on
        /// Equals.
        /// </summary>
        public void setProductLabels(IProduct acoProduct, Product product, string language)
        {
            if (language.Equals("fr"))
            {
                product.labelEN = acoProduct.get_PrDescription(2);
                product.labelFR = acoProduct.get_PrDescription(1);
                product.labelES = acoProduct.get_PrDescription(3);
            }
            else if (language.Equals("en"))
            {
                product.labelEN = acoProduct.get_PrDescription(1);
                product.labelFR = acoProduct.get_PrDescription(2);
                product.labelES = acoProduct.get_PrDescription(3);
            }
            else
            {
                product.labelEN = acoProduct.get_PrDescription(3);
                product.labelFR = acoProduct.get_PrDescription(2);
                product.labelES = acoProduct.get_PrDescription(1);
            }
        }

        /// <summary>
        /// No exception means the product is taxed normally, so true; with an exception it is
        /// taxable only when one of its taxes has a value above 0, so an exception whose rates are
        /// all 0 marks the product as not taxable.
        /// </summary>
        private bool IsTaxable(TaxConfig taxException)
        {
            if (taxException == null)
                return true;

            foreach (Tax tax in taxException.taxes)
            {
                if (tax.value > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An exception is read only when the product flags one and gives its card position; a
        /// failed read is logged and returns null, which IsTaxable then treats as taxable.
        /// </summary>
        private TaxException GetTaxExceptionForProduct(IProduct acoProduct)
        {
            if (acoProduct.PrProductTaxException != 0
                && acoProduct.PrTaxExceptionCP != 0)
            {
                TaxExceptionClass acoTaxException = new TaxExceptionClass();
                int error = acoTaxException.GetCard(acoProduct.PrTaxExceptionCP);
                if (error == AcombaStatus.SUCCESS)
                {
                    return toTaxException(acoTaxException);
                }
                LOG.Error("Unable to fetch taxException : " + acoProduct.PrTaxExceptionCP + " " + Global.GetErrorMessage(error));
            }
            return null;
        }

        /// <summary>
        /// Lists the variants of a segmented product. A product without a segment gives null, not
        /// an empty list. Every product item in the table is scanned, and those whose PIProductCP
        /// is this product's card become entries: their code gets -CINumber for each filled
        /// category slot, and their labels and description get the category and item numbers
        /// appended.
        /// </summary>
        private List<Product> GetProductItems(IProduct acoProduct, string language)
        {
            if (acoProduct.PrSegmentCP == 0)
                return null;

            SegmentClass acoSegment = new SegmentClass();
            CategoryClass acoCategory = new CategoryClass();
            CategoryItemClass acoCategoryItem = new CategoryItemClass();
            ProductItemClass acoProductItem = new ProductItemClass();

            List<Product> productItems = new List<Product>();
            acoSegment.GetCard(acoProduct.PrSegmentCP);
            // A segment without categories gives an empty list, while a product with no segment at
            // all returned null above.
            if (acoSegment.SeCategoryCount > 0)
            {
                if (acoProductItem.FirstKey(1, true) == AcombaStatus.SUCCESS)
                {
                    do
                    {
                        // A Product is built for each product item scanned, but only those
                        // belonging to this product are added; the others are dropped.
                        Product productItem = new Product();
                        productItem.code = acoProduct.PrNumber;
                        setProductLabels(acoProduct, productItem, language);
                        productItem.description = acoProduct.PrComments;
                        productItem.specs = new List<string>();
                        if (acoProductItem.PIProductCP == acoProduct.CardPos)
                        {
                            for (int iPi = 1; iPi <= 3; iPi++)
                            {
                                // Slots 1 to 3 of a product item hold category item card
                                // positions, and an empty slot (0) adds nothing. A product "P1"
                                // with item numbers "RED" in slot 1 and "L" in slot 2 gives code
                                // "P1-RED-L" and specs ["RED", "L"].
                                if (acoProductItem[iPi] != 0)
                                {
                                    // The category item of slot iPi is one of the segment's category iPi.
                                    if (LOG.IsDebugEnabled)
                                        LOG.Debug(string.Format("acoCategory.GetCard(acoSegment.SeCategoryCP[{0}] = {1})", iPi, acoSegment[iPi]));
                                    acoCategory.GetCard(acoSegment[iPi]);
                                    if (LOG.IsDebugEnabled)
                                        LOG.Debug(string.Format("acoCategoryItem.GetCard(acoProductItem.PIItemCategsCP[{0}] = {1})", iPi, acoProductItem[iPi]));
                                    acoCategoryItem.GetCard(acoProductItem[iPi]);
                                    productItem.code = productItem.code + "-" + acoCategoryItem.CINumber;
                                    productItem.cp = acoProduct.CardPos;
                                    productItem.categoryItemCP = acoCategoryItem.CardPos;
                                    productItem.labelEN += " " + acoCategory.CaNumber + ": " + acoCategoryItem.CINumber;
                                    productItem.labelFR += " " + acoCategory.CaNumber + ": " + acoCategoryItem.CINumber;
                                    productItem.labelES += " " + acoCategory.CaNumber + ": " + acoCategoryItem.CINumber;

                                    productItem.description += " " + acoCategory.CaNumber + ": " + acoCategoryItem.CINumber;
                                    productItem.specs.Add(acoCategoryItem.CINumber);
                                }
                            }
                            // A non-zero PIDefaultPrice uses the parent product's selling price
                            // (0, 1); otherwise the item's own selling price (0, 1) is used.
                            if (acoProductItem.PIDefaultPrice != 0)
                                productItem.price = acoProduct.get_PrSellingPrice(0, 1);
                            else
                                productItem.price = acoProductItem.get_PISellingPrice(0, 1);

                            // Variants take the parent product's tax exception and taxability, so
                            // the exception card is read again for each variant.
                            TaxException taxException = GetTaxExceptionForProduct(acoProduct);
                            if (taxException != null)
                            {
                                productItem.taxExceptionCP = taxException.cp;
                            }
                            productItem.taxable = IsTaxable(taxException);

                            productItems.Add(productItem);
                        }
                    }
                    while (acoProductItem.NextKey(1, true) == AcombaStatus.SUCCESS);
                }
            }

            if (LOG.IsDebugEnabled)
                LOG.Debug(String.Format("{0} product items read", productItems.Count));
            return productItems;
        }

        /// <summary>
        /// Expands a product's component list into related products with quantities. Children are
        /// loaded through innerGetProduct, which recurses into their own components; each child's
        /// flattened descendants are appended after it with quantities multiplied by the child's
        /// quantity. A kit holding 2 of B, where B holds 3 of C, gives B with 2 and C with 6.
        /// </summary>
        private List<RelatedProduct> GetRelatedProducts(string number, string language)
        {
            List<RelatedProduct> relatedProducts = new List<RelatedProduct>();
            ComponentsClass acoComponent = new ComponentsClass();

            acoComponent.Key_CoMasterProductNumber = number;
            if (acoComponent.FindKey(1, true) == AcombaStatus.SUCCESS)
            {
                int i = 1;
                // Child slots are read from 1 until the first null child number; a child number
                // that finds no product is skipped and the scan goes on with the next slot.
                while (acoComponent.get_CoChildProductNumber(i) != null)
                {
                    RelatedProduct relatedProduct = new RelatedProduct();
                    relatedProduct.quantity = acoComponent[i];
                    relatedProduct.product = innerGetProduct(acoComponent.get_CoChildProductNumber(i), language);
                    if (relatedProduct.product == null)
                    {
                        i++;
                        continue;
                    }
                    relatedProducts.Add(relatedProduct);
                    if (relatedProduct.product.relatedProducts != null && relatedProduct.product.relatedProducts.Count > 0)
                    {
                        for (int q = 0; q < relatedProduct.product.relatedProducts.Count; q++)
                        {
                            //Since the sub item is related to a product with a quantity,
                            //need to update quantities before merging the list
                            //with the parent.
                            relatedProduct.product.relatedProducts[q].quantity *= relatedProduct.quantity;
                        }
                        relatedProducts.AddRange(relatedProduct.product.relatedProducts);
                    }
                    i++;
                }
            }

            return relatedProducts;
        }

        /// <summary>
        /// Checks the product group used by a transaction line without a product. Group 0 passes
        /// only when zeroAllowed; any other number must be found by key 1 and must have a non-zero
        /// value at index 0, or the French and English message about the sales account is thrown.
        /// </summary>
        private void ValidateDefaultProductGroupCardPos(int number, bool zeroAllowed)
        {
            if (number == 0 && zeroAllowed)
                return;

            ProductGroupClass arProductGroup = new ProductGroupClass();
            arProductGroup.PKey_PGNumber = number;
            if (arProductGroup.FindKey(1, true) != AcombaStatus.SUCCESS)
            {
                throw new Exception("Numéro de groupe de produits par défaut de progression invalide<br/>Invalid progression default product group number");
            }
            if (arProductGroup[0] == 0)
            {
                throw new Exception("Le groupe de produit #" + number + " n'a pas de compte de vente valide.<br/>Product group #" + number + " has no sale account set.");
            }
        }

        /// <summary>
        /// Finds an AcoSDK Product by number
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        private ProductClass GetAcoProductByNumber(string search)
        {
            int error;
            ProductClass acoProduct = new ProductClass();

            acoProduct.PKey_PrNumber = search;
            LOG.Debug("starting ... FindKey");
            // Same status convention as the customer lookups: NOT_FOUND gives null and every other
            // failing status throws with the engine's message.
            error = acoProduct.FindKey(1, true);
            LOG.Debug("FindKey ... completed");
            if (error == AcombaStatus.SUCCESS)
            {
                return acoProduct;
            }
            else if (error == AcombaStatus.NOT_FOUND)
                return null;
            else
                throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
        }

        /// <summary>
        /// Finds an AcoSDK Product by CP
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        private ProductClass GetAcoProductByCP(int cp)
        {
            // Card position 0 gives null, and any other failed read throws, so unlike the lookup
            // by number a missing product is an error here.
            if (cp == 0)
                return null;

            ProductClass acoProduct = new ProductClass();
            LOG.Debug("starting ... getCard");
            int error = acoProduct.GetCard(cp);
            LOG.Debug("getCard ... completed");
            if (error != AcombaStatus.SUCCESS)
                throw new Exception("Produit introuvable");

            // The requested position is copied into the key field after the read, as the
            // Product022 and Product033 variants also do.
            acoProduct.Key_PrCardPos = cp;
            return acoProduct;
        }

        /// <summary>
        /// Finds an AcoSDK Product022 by CP
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        private Product022 GetAcoProduct022ByCP(int cp)
        {
            if (cp == 0)
                return null;

            Product022 acoProduct022 = new Product022Class();
            LOG.Debug("starting ... getCard");
            int error = acoProduct022.GetCard(cp);
            LOG.Debug("getCard ... completed");
            if (error != AcombaStatus.SUCCESS)
                throw new Exception("Produit introuvable");

            acoProduct022.Key_PrCardPos = cp;
            return acoProduct022;
        }

        /// <summary>
        /// Same contract as GetAcoProduct022ByCP for the version 33 card: null for position 0 and
        /// an exception for any other failed read.
        /// </summary>
        private Product033 GetAcoProduct033ByCP(int cp)
        {
            if (cp == 0)
                return null;

            Product033 acoProduct033 = new Product033Class();
            LOG.Debug("starting ... getCard");
            int error = acoProduct033.GetCard(cp);
            LOG.Debug("getCard ... completed");
            if (error != AcombaStatus.SUCCESS)
                throw new Exception("Produit introuvable");

            acoProduct033.Key_PrCardPos = cp;
            return acoProduct033;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<ProductGroup> GetProductGroups(DateTime modifiedSince, int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            List<ProductGroup> productGroups = new List<ProductGroup>();
            lock (lockObject)
            {
                try
                {
                    Global.Login();

                    LOG.Info("GetProductGroups(" + offset + ", " + limit + ")");
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    ProductGroupClass acoProductGroup = new ProductGroupClass();
                    acoProductGroup.BlankKey();
                    int error = acoProductGroup.FirstKey(1, true);
                    int offsetIndex = 1;

                    while (error == AcombaStatus.SUCCESS)
                    {
                        // No MinValue case is needed: every modification time is at or after
                        // DateTime.MinValue, so the default date returns all groups. Unlike
                        // products and customers there is no five-minute widening and no active
                        // filter.
                        if (modifiedSince <= acoProductGroup.PGTimeModified)
                        {
                            if (offsetIndex > offset)
                            {
                                productGroups.Add(toProductGroup(acoProductGroup));
                                if (productGroups.Count == limit)
                                {
                                    return productGroups;
                                }
                            }
                            offsetIndex++;
                        }

                        error = acoProductGroup.NextKey(1, true);
                    }
                }
                finally
                {
                    Global.Logout();
                }
            }

            return productGroups;
        }


        /// <summary>
        /// Copies the group card fields one to one; the description goes into label without passing
        /// through CleanInvalidXmlChars.
        /// </summary>
        private ProductGroup toProductGroup(ProductGroupClass acoProductGroup)
        {
            ProductGroup productGroup = new ProductGroup();

            productGroup.cp = acoProductGroup.CardPos;
            productGroup.unique = acoProductGroup.PGUnique;
            productGroup.number = acoProductGroup.PKey_PGNumber;
            productGroup.label = acoProductGroup.PGDescription;
            productGroup.taxExceptionCP = acoProductGroup.PGTaxExceptionCP;

            LOG.Debug("productGroup = " + productGroup.ToString());
            return productGroup;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public ProductGroup GetProductGroupByCP(int cp)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                try
                {
                    Global.Login();

                    LOG.Info("GetProductGroupByCP(" + cp + ")");
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    ProductGroupClass acoProductGroup = new ProductGroupClass();
                    int error = acoProductGroup.GetCard(cp);
                    // A group that cannot be read falls through to the null at the end after
                    // logout; returning from inside the try still runs the finally.
                    if (error == AcombaStatus.SUCCESS)
                        return toProductGroup(acoProductGroup);
                }
                finally
                {
                    Global.Logout();
                }
            }
            return null;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<TaxConfig> GetTaxConfigs(int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                try
                {
                    Global.Login();
                    LOG.Info("GetTaxConfigsByModifiedDate");
                    // Calls the other web method while holding the lock; the re-entrant monitor
                    // lets it enter again, and that method does its own Login and Logout inside
                    // this call's pair.
                    return GetTaxConfigsByModifiedDate(DateTime.MinValue, offset, limit);
                }
                finally
                {
                    Global.Logout();
                }
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<TaxConfig> GetTaxConfigsByModifiedDate(DateTime dateTime, int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lock (lockObject)
            {
                try
                {
                    Global.Login();
                    if(dateTime != DateTime.MinValue)
                        LOG.Info("GetTaxConfigsByModifiedDate");

                    List<TaxConfig> taxConfigs = new List<TaxConfig>();

                    TaxGroupClass acoTaxGroup = new TaxGroupClass();
                    int error = acoTaxGroup.FirstKey(1, true);
                    int offsetIndex = 1;

                    while (error == AcombaStatus.SUCCESS)
                    {
                        // MinValue turns the time filter off; otherwise a group counts only when
                        // TGTimeModified is at or after the date, and the same rule is applied to
                        // TeTimeModified for exceptions below.
                        if (dateTime.Equals(DateTime.MinValue) || acoTaxGroup.TGTimeModified >= dateTime)
                        {
                            if (offsetIndex > offset)
                            {
                                taxConfigs.Add(toTaxConfig(acoTaxGroup));
                                if (taxConfigs.Count == limit)
                                    return taxConfigs;
                            }
                            offsetIndex++;
                        }

                        error = acoTaxGroup.NextKey(1, true);
                    }


                    // TAX EXCEPTIONS
                    TaxExceptionClass acoTaxException = new TaxExceptionClass();
                    error = acoTaxException.FirstKey(1, true);
                    while (error == AcombaStatus.SUCCESS)
                    {
                        if (dateTime.Equals(DateTime.MinValue) || acoTaxException.TeTimeModified >= dateTime)
                        {
                            if (offsetIndex > offset)
                            {
                                taxConfigs.Add(toTaxException(acoTaxException));
                                if (taxConfigs.Count == limit)
                                    return taxConfigs;
                            }
                            offsetIndex++;
                        }

                        error = acoTaxException.NextKey(1, true);
                    }

                    return taxConfigs;
                }
                finally
                {
                    Global.Logout();
                }
            }
        }

        /// <summary>
        /// The group number becomes the label, and tax slots 1 to 5 are converted in order until
        /// the first empty slot (0), so a group with two taxes yields two Tax entries.
        /// </summary>
        private TaxConfig toTaxConfig(TaxGroupClass taxGroup)
        {
            TaxConfig taxConfig = new TaxConfig();
            taxConfig.taxes = new List<Tax>();

            taxConfig.label = taxGroup.TGNumber;
            taxConfig.cp = taxGroup.CardPos;
            taxConfig.unique = taxGroup.TGUnique;

            for (int i = 1; i <= 5; i++)
            {
                if (taxGroup[i] == 0)
                {
                    break;
                }
                taxConfig.taxes.Add(toTax(taxGroup, i));
            }

            LOG.Info("TaxConfig = " + taxConfig.ToString());

            return taxConfig;
        }

        /// <summary>
        /// Reads the tax card named in slot idx and its default rate line for this group. Before
        /// SDK version 29 the rate is the card's integer divided by 10000; from 29 on the complete
        /// rate is divided by 100, so 1500 in the first case and 15 in the second both give 0.15. A
        /// tax card that cannot be read leaves name, value and numbers at their defaults but still
        /// sets taxable and cp.
        /// </summary>
        private Tax toTax(TaxGroupClass taxGroup, int idx)
        {
            int error = 0;
            Tax tax = new Tax();

            if (Global.GetSDKVersion() < 29)
            {
                TaxClass acoTax = new TaxClass();
                error = acoTax.GetCard(taxGroup[idx]);

                if (error == AcombaStatus.SUCCESS)
                {
                    tax.name = acoTax.TaNumber;
                    tax.value = acoTax[taxGroup.get_TGDefaultTaxRate(idx)] / 10000.0;
                    tax.taxNumber = acoTax.TaTaxNumber;
                    tax.unique = acoTax.TaUnique;
                }
            }
            else
            {
                Tax029Class acoTax = new Tax029Class();
                error = acoTax.GetCard(taxGroup[idx]);

                if (error == AcombaStatus.SUCCESS)
                {
                    tax.name = acoTax.TaNumber;
                    tax.value = acoTax.get_TaCompleteTaxRate(taxGroup.get_TGDefaultTaxRate(idx)) / 100.0;
                    tax.taxNumber = acoTax.TaTaxNumber;
                    tax.unique = acoTax.TaUnique;
                }
            }

            tax.taxable = taxGroup.get_TGTaxType(idx) == TaxType.TT_TaxableTax;
            tax.cp = taxGroup[idx];
            return tax;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<TaxException> GetTaxExceptions(int offset, int limit)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lock (lockObject)
            {
                try
                {
                    Global.Login();
                    LOG.Info("GetTaxExceptions(" + offset + ", " + limit + ")");

                    List<TaxException> taxExceptions = new List<TaxException>();

                    int offsetIndex = 1;

                    // TAX EXCEPTIONS
                    TaxExceptionClass acoTaxException = new TaxExceptionClass();
                    int error = acoTaxException.FirstKey(1, true);
                    while (error == AcombaStatus.SUCCESS)
                    {
                        if (offsetIndex > offset)
                        {
                            taxExceptions.Add(toTaxException(acoTaxException));
                            if (taxExceptions.Count == limit)
                                return taxExceptions;
                        }

                        error = acoTaxException.NextKey(1, true);
                        offsetIndex++;
                    }

                    return taxExceptions;
                }
                finally
                {
                    Global.Logout();
                }
            }
        }

        /// <summary>
        /// Same conversion as toTaxConfig, with the exception's description as label and its own
        /// tax slots 1 to 5, stopping at the first empty slot.
        /// </summary>
        private TaxException toTaxException(TaxExceptionClass acoTaxException)
        {
            TaxException taxException = new TaxException();
            taxException.taxes = new List<Tax>();

            taxException.label = acoTaxException.TeDescription;
            taxException.cp = acoTaxException.CardPos;
            taxException.unique = acoTaxException.TeUnique;

            for (int i = 1; i <= 5; i++)
            {
                if (acoTaxException[i] == 0)
                {
                    break;
                }
                taxException.taxes.Add(toTax(acoTaxException, i));
            }

            LOG.Info("TaxException = " + taxException.ToString());

            return taxException;
        }

        /// <summary>
        /// Same version split and rate scaling as the tax group overload, but the rate line comes
        /// from the exception's TETaxRateLine for the slot instead of the group's default rate.
        /// </summary>
        private Tax toTax(TaxExceptionClass acoTaxException, int idx)
        {
            int error = 0;
            Tax tax = new Tax();

            if (Global.GetSDKVersion() < 29)
            {
                TaxClass acoTax = new TaxClass();
                error = acoTax.GetCard(acoTaxException[idx]);

                if (error == AcombaStatus.SUCCESS)
                {
                    tax.name = acoTax.TaNumber;
                    tax.value = acoTax[acoTaxException.get_TETaxRateLine(idx)] / 10000.0;
                    tax.taxNumber = acoTax.TaTaxNumber;
                    tax.unique = acoTax.TaUnique;
                }
            }
            else
            {
                Tax029Class acoTax = new Tax029Class();
                error = acoTax.GetCard(acoTaxException[idx]);

                if (error == AcombaStatus.SUCCESS)
                {
                    tax.name = acoTax.TaNumber;
                    tax.value = acoTax.get_TaCompleteTaxRate(acoTaxException.get_TETaxRateLine(idx)) / 100.0;
                    tax.taxNumber = acoTax.TaTaxNumber;
                    tax.unique = acoTax.TaUnique;
                }
            }

            tax.taxable = acoTaxException.get_TETaxType(idx) == TaxType.TT_TaxableTax;
            tax.cp = acoTaxException[idx];
            return tax;
        }

        /// <summary>
        /// A State setting that is not empty marks the service as misconfigured: the text is
        /// logged, a French hint asking to check the configuration file is appended to the setting
        /// unless it is already there, and false is returned. Callers then throw with the State
        /// text; the Contains test keeps the hint from being added again on later calls.
        /// </summary>
        private bool isFine()
        {
            if (ConfigurationManager.AppSettings["State"] == "")
                return true;
            else
            {
                LOG.Error(ConfigurationManager.AppSettings["State"]);

                if(!ConfigurationManager.AppSettings["State"].Contains("Veuillez vérifier le fichier de configuration, il doit y avoir des valeurs non valides."))
                    ConfigurationManager.AppSettings["State"] += "\n\n Veuillez vérifier le fichier de configuration, il doit y avoir des valeurs non valides.";
                return false;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public string echo(string text)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lock (lockObject)
            {
                Global.Login();
                LOG.Debug("Echo ... ");
                Global.Logout();
                // Health check: after logging in and out, the call fails with the State text when
                // the setting is not empty and otherwise returns the input. State is read directly
                // rather than through isFine, so nothing is logged or appended here.
                if (ConfigurationManager.AppSettings["State"] != "")
                    throw new Exception(ConfigurationManager.AppSettings["State"]);
                return text;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<string> GetDisabledEntities(DateTime dateModified, string entityName)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lock (lockObject)
            {
                List<string> disabledEntities = null;
                try
                {
                    Global.Login();
                    // MinValue stays MinValue and makes the inner scans return every disabled
                    // record; any other date goes back five minutes as in the sync methods.
                    if (dateModified != DateTime.MinValue)
                        dateModified = dateModified.AddMinutes(-5);
                    else
                        dateModified = DateTime.MinValue;

                    // entityName must be exactly "Product" or "Client"; any other value returns
                    // null, and a null name throws on Equals.
                    if (entityName.Equals("Product"))
                    {
                        disabledEntities = GetDisabledProducts(dateModified);
                    }
                    else if (entityName.Equals("Client"))
                    {
                        disabledEntities = GetDisabledCustomers(dateModified);
                    }
                }
                finally
                {
                    Global.Logout();
                }
                return disabledEntities;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public string CreateInvoice(Invoice invoice)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            LOG.Debug("acombaSoapHeader.version = " + acombaSoapHeader.version);
            lock (lockObject)
            {
                string invoiceNumber = "";
                Global.Login();
                try {
                    LOG.Info("CreateInvoice : " + invoice.ToString());
                    // The invoice is saved as InvoicingType.ITp_Min, which SaveTransaction adds
                    // directly with AddCard; retryCount 0 allows one retry after an expired
                    // subscription.
                    invoiceNumber = SaveTransactionWithRetry(invoice, InvoicingType.ITp_Min, 0);
                    LOG.Info("Facture # " + invoiceNumber + " créée");
                }
                finally
                {
                    Global.Logout();
                }
                return invoiceNumber;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Order> GetOrdersByDateRange(DateTime dateFrom, DateTime dateTo, string language)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            LOG.Info("GetOrdersByDateRange : " + dateFrom + " " + dateTo);
            lock (lockObject)
            {
                List<Order> orders = new List<Order>();
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    TransactionClass acoTransaction = new TransactionClass();
                    InvoicingClass acoInvoicing = new InvoicingClass();

                    try
                    {
                        int error = acoInvoicing.FirstKey(1, true);

                        while (error == AcombaStatus.SUCCESS)
                        {

                            // Both ends are inclusive and compared on the full DateTime, so a
                            // dateTo at midnight leaves out orders dated later that same day.
                            if (acoInvoicing.InDate.CompareTo(dateFrom) >= 0 && acoInvoicing.InDate.CompareTo(dateTo) <= 0 
                                && acoInvoicing.InInvoiceType == InvoicingType.ITp_Order)
                            {
                                LOG.Info("Order : " + acoInvoicing.Key_InInvoiceNumber + " found");
                                Order order = toOrder(acoTransaction, acoInvoicing, language);
                                // toOrder gives null when the transaction card at the record's
                                // position cannot be read; such orders are left out of the result
                                // without a message.
                                if (order != null)
                                    orders.Add(order);
                            }

                            error = acoInvoicing.NextKey(1, true);
                        }
                    }
                    catch (Exception e)
                    {
                        LOG.Error(acoTransaction.ToString(), e);
                        throw e;
                    }
                }
                finally
                {
                    Global.Logout();
                }
                return orders;
            }
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public List<Order> GetOrders(List<String> orderNumbers, string language)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            StringBuilder list = new StringBuilder();
            // The requested numbers are joined only for the log line; a null list throws here,
            // before the lock is taken.
            foreach(string n in orderNumbers)
            {
                if (list.Length > 0) list.Append(", ");
                list.Append(n);
            }

            LOG.Info("GetOrders : " + list.ToString());
            lock (lockObject)
            {
                List<Order> orders = new List<Order>();
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    TransactionClass acoTransaction = new TransactionClass();
                    InvoicingClass acoInvoicing = new InvoicingClass();

                    try
                    {
                        // Scans backwards from the last record so recent orders come first, and
                        // stops once as many orders were collected as numbers were requested.
                        // Duplicate numbers in the request, numbers that never match, or orders
                        // toOrder drops make the scan run to the first record.
                        int error = acoInvoicing.LastKey(1, true);

                        while (error == AcombaStatus.SUCCESS)
                        {

                            if (orderNumbers.Contains<string>(acoInvoicing.Key_InInvoiceNumber) && acoInvoicing.InInvoiceType == InvoicingType.ITp_Order)
                            {
                                LOG.Info("Order : " + acoInvoicing.Key_InInvoiceNumber + " found");
                                Order order = toOrder(acoTransaction, acoInvoicing, language);
                                if (order != null)
                                    orders.Add(order);
                                if (orders.Count == orderNumbers.Count)
                                {
                                    break;
                                }
                            }

                            error = acoInvoicing.PrevKey(1, true);
                        }
                    }
                    catch (Exception e)
                    {
                        LOG.Error(acoTransaction.ToString(), e);
                        throw e;
                    }
                }
                finally
                {
                    Global.Logout();
                }
                return orders;
            }
        }

        /// <summary>
        /// Finds the card position of an order by number. SearchKey on order type and number is
        /// tried first; when it does not land on that exact number, every invoicing record is
        /// scanned backwards for an order with that number. Returns 0 when none is found.
        /// </summary>
        private int GetOrderCPByNumber(string number)
        {
            InvoicingClass acoInvoicing = new InvoicingClass();
            acoInvoicing.BlankKey();
            acoInvoicing.Key_InInvoiceType = InvoicingType.ITp_Order;
            acoInvoicing.Key_InInvoiceNumber = number;
            int error = acoInvoicing.SearchKey(1, true);
            // A SUCCESS from SearchKey is not enough on its own: the number under the cursor must
            // also equal the requested one before its position is trusted.
            if (error == AcombaStatus.SUCCESS && acoInvoicing.Key_InInvoiceNumber == number)
            {
                int cp = acoInvoicing.CardPos;
                LOG.Debug("SearchKey - Order # " + number + " found. CP = " + cp);
                return cp;
            }
            else
            {
                LOG.Error("Error reading order : " + number + ". [" + Global.GetErrorMessage(error) + "]");
                // /!\ ne pas enlever : si la recherche précédente ne trouve pas la commande, il faut tout de même la chercher manuellement.
                int error2 = acoInvoicing.LastKey(1, true);
                while (error2 == AcombaStatus.SUCCESS)
                {
                    if (number.Equals(acoInvoicing.Key_InInvoiceNumber) && acoInvoicing.InInvoiceType == InvoicingType.ITp_Order)
                    {
                        LOG.Info("Order # " + number + " found. CP = " + acoInvoicing.CardPos);
                        return acoInvoicing.CardPos;
                    }
                    error2 = acoInvoicing.PrevKey(1, true);
                }

                LOG.Info("Order # " + number + " NOT FOUND !");
                return 0;
            }
        }


        /// <summary>
        /// Turns an order's invoicing record and its transaction lines into an Order. The customer
        /// is reloaded by number; a customer without a bill-to party takes the order header's
        /// address and phones and gets any ship-to details as shippingInfo, while one with a
        /// bill-to party takes the order's ship-to address. Returns null if the transaction card at
        /// the same position cannot be read.
        /// </summary>
        private Order toOrder(TransactionClass transaction, InvoicingClass invoicing, string language)
        {
            InvoicingLineClass acoLine = new InvoicingLineClass();
            Order order = new Order();

            order.cp = invoicing.CardPos;
            order.referenceNumber = invoicing.InReference;
            order.customer = innerGetCustomer(invoicing.InCustomerSupplierNumber);
            // An unknown customer number gives an empty Customer, which has no invoicedTo and so
            // takes the header address below.
            if (order.customer == null)
                order.customer = new Customer();
            if (order.customer.invoicedTo == null)
            {
                order.customer.address = invoicing.InAddress;
                order.customer.city = invoicing.InCity;
                order.customer.postalCode = invoicing.InPostalCode;
                order.customer.isoCountry = invoicing.InISOCountryCode;
                order.customer.phoneMain = invoicing[PhoneType.Ph_Min];
                order.customer.fax = invoicing[PhoneType.Ph_Fax];

                order.shippingInfo = GetShippingInfo(invoicing);
            }
            else
            {
                order.customer.address = invoicing.InShipAddress;
                order.customer.city = invoicing.InShipCity;
                order.customer.postalCode = invoicing.InShipPostalCode;
                order.customer.isoCountry = invoicing.InShipISOCountryCode;
                order.customer.phoneMain = invoicing.get_InShipPhoneNumber(PhoneType.Ph_Min);
                order.customer.fax = invoicing.get_InShipPhoneNumber(PhoneType.Ph_Fax);
            }

            order.descriptionTransaction = invoicing.InDescription;
            order.number = invoicing.InInvoiceNumber;
            order.taxGroupCP = invoicing.InTaxGroupCP;

            int error = transaction.GetCard(invoicing.CardPos);
            if (error != AcombaStatus.SUCCESS)
            {
                return null;
            }

            order.listItems = new List<TransactionItem>();

            // Taxes of the order's tax group are loaded once and reused for each line's
            // taxability; a group of 0 leaves the cache null, which makes every line non-taxable.
            TaxGroupClass taxGroup = GetTaxGroup(invoicing.InTaxGroupCP);
            List<object> cachedTaxes = null;
            if (taxGroup != null)
            {
                cachedTaxes = new List<object>();
                cachedTaxes = GetTaxes(taxGroup, cachedTaxes);
            }

            LogItemFields(transaction);

            for (int i = 1; i <= transaction.TANumLines; i++)
            {
                // Lines numbered 990 or more, and lines with a non-zero status, are not returned
                // as items; computeTaxTotals numbers shipping and tax lines from 991 up, so they
                // fall outside this range.
                if (transaction.get_ILLineNumber(i) < 990 && transaction.get_ILStatus(i) == 0)
                {
                    TransactionItem acombaItem = new TransactionItem();
                    // A line whose product number finds no product is returned as a product-group
                    // line instead.
                    Product acombaProduct = innerGetProduct(transaction.get_ILProductNumber(i), language);
                    if (acombaProduct != null)
                    {
                        acombaItem.product = acombaProduct;
                    }
                    else
                    {
                        acombaItem.productGroupNumber = transaction.get_ILProductGroupNumber(i);
                    }

                    acombaItem.label = transaction.get_ILDescription(i);
                    acombaItem.quantity = transaction.get_ILOrderedQty(i);
                    acombaItem.price = transaction.get_ILPriceBeforeDiscount(i);
                    LOG.Debug("transaction.ILPriceBeforeDiscount[" + i + "] = " + transaction.get_ILPriceBeforeDiscount(i));
                    LOG.Debug("transaction.ILDiscountPercent[" + i + "] = " + transaction.get_ILDiscountPercent(i));
                    // The discount percent is divided by 10000, so 1250 gives 0.125;
                    // SaveTransaction writes rebate times 10000, so a rebate saved through this
                    // service reads back unchanged.
                    acombaItem.rebate = (float) (transaction.get_ILDiscountPercent(i) / 100.0 / 100.0);
                    acombaItem.taxable = isTaxable(transaction, i, cachedTaxes);
                    order.listItems.Add(acombaItem);
                }
                // Tested on every line, including those left out above, so transportFee ends as
                // the total of the last shipping line found.
                if (transaction.get_ILType(i) == InvoicingLineType.IL_Shipping)
                {
                    order.transportFee = transaction.get_ILTotalAmount(i);
                }
            }

            LOG.Info("Sync order : " + order.ToString() + " TaNumLines=" + transaction.TANumLines);
            return order;
        }

        /// <summary>
        /// A line is taxable when any cached tax has a rate above 0 at the rate line the
        /// transaction holds for it; tax c of the line pairs with cache entry c - 1. Before version
        /// 29 TaxClass is indexed directly, from 29 on Tax029Class uses get_TaCompleteTaxRate. With
        /// no cache the line is not taxable.
        /// </summary>
        private bool isTaxable(TransactionClass transaction, int idx, List<object> taxes)
        {
            if (taxes == null)
                return false;
            for (int c = 1; c <= taxes.Count; c++)
            {
                if (Global.GetSDKVersion() < 29)
                {
                    if (((TaxClass)taxes[c - 1])[transaction.get_ILTaxLineRate(idx, c)] > 0)
                        return true;
                }
                else
                {
                    if (((Tax029Class)taxes[c - 1]).get_TaCompleteTaxRate(transaction.get_ILTaxLineRate(idx, c)) > 0)
                        return true;
                }
            }
            return false;
        }

        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public string SaveOrder(Order order)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lock (lockObject)
            {
                Global.Login();
                string transactionNumber = "";
                try
                {
                    LOG.Info("SaveOrder : " + order.ToString());
                    // New or updated order, decided in SaveTransaction: a cp of 0 with no number
                    // reserves a new order number, and anything else looks the existing order up
                    // by its number.
                    transactionNumber = SaveTransactionWithRetry(order, InvoicingType.ITp_Order, 0);
                }
                finally
                {
                    Global.Logout();
                }

                return transactionNumber;
            }
        }

        /// <summary>
        /// Writes an invoice or an order: resolve the customer, check the tax group, fill one line
        /// per item after an optional project posting line, let computeTaxTotals add shipping and
        /// tax lines, copy billing and shipping addresses, blank leftover lines, then add or modify
        /// the card. Existing orders are reserved and replaced through ModifyOrder, new orders
        /// reserve a number first, and invoices are added directly. The finally releases the
        /// reserved number or card on every path.
        /// </summary>
        private String SaveTransaction(Transaction inTrans, InvoicingType type)
        {
            if (!isFine())
                throw new Exception(ConfigurationManager.AppSettings["State"]);

            // When the caller gives a customer card position, the number on file replaces the one
            // sent, so cp wins over number; a cp of 0 keeps the number as sent.
            if (inTrans.customer.cp > 0)
                inTrans.customer.number = GetAcoCustomerNumberByCP(inTrans.customer.cp);

            int error = 0;
            int orderCp = inTrans.cp;
            ITransaction transaction = null;

            // From version 27 on Transaction027Class is used, whose ITransaction027 view carries
            // the payment term number; both are handled through ITransaction.
            if (Global.GetSDKVersion() < 27)
                transaction = new TransactionClass() as ITransaction;
            else
                transaction = new Transaction027Class() as ITransaction;

            List<List<Tax>> taxRates = new List<List<Tax>>();
            List<object> cachedTaxes = new List<object>();
            // A transaction counts as new when it has neither a card position nor a number; only
            // then is a number reserved before AddCard for orders.
            bool reserveNumber = (orderCp == 0 && (string.IsNullOrEmpty(inTrans.number)));

            transaction.BlankCard();
            transaction.BlankKey();
            try
            {
                // Invoices never look up an existing card. For an order with a number the card is
                // found by number; if it is missing, FailOnUpdateOrderNotFound decides: unset or
                // "false" blanks the transaction and saves a new order with a reserved number, and
                // any other value throws.
                if (type == InvoicingType.ITp_Order && !reserveNumber)
                {
                    orderCp = GetOrderCPByNumber(inTrans.number);
                    if (orderCp == 0)
                    {
                        String errorMsg = "Error order #" + inTrans.number + " not found.";
                        if (System.Configuration.ConfigurationManager.AppSettings["FailOnUpdateOrderNotFound"] == null || System.Configuration.ConfigurationManager.AppSettings["FailOnUpdateOrderNotFound"].Equals("false"))
                        {
                            LOG.Warn(errorMsg);
                            transaction.PKey_InInvoiceNumber = null;
                            transaction.PKey_InInvoiceType = 0;
                            reserveNumber=true;
                            transaction.BlankCard();
                            transaction.BlankKey();
                        }
                        else
                        {
                            LOG.Error(errorMsg);
                            throw new Exception(errorMsg);
                        }
                    }
                    else
                    {
                        LOG.Info("Transaction found with cp : " + orderCp + " and type = " + transaction.InInvoiceType + " and transaction type = " + transaction.InTransactionType);
                        // The existing order card is reserved and then all of its lines are
                        // blanked from the first, so only the lines written below remain when
                        // ModifyOrder saves it.
                        error = transaction.ReserveCard(orderCp);
                        if (error != AcombaStatus.SUCCESS)
                            throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));

                        ClearItemFields(transaction, 0);
                    }
                }

                CustomerClass customer = GetAcoCustomerByNumber(inTrans.customer.number);
                if (customer == null)
                    throw new Exception("Le client " + inTrans.customer.number + " n'existe pas.");

                LOG.Debug("inTrans.taxGroupCP = " + inTrans.taxGroupCP + " customer.CuTaxGroupCP = " + customer.CuTaxGroupCP);
                // A transaction tax group that differs from a non-zero customer group is refused;
                // 0 on either side skips the check.
                if ((customer.CuTaxGroupCP != 0)
                              && inTrans.taxGroupCP != 0
                              && inTrans.taxGroupCP != customer.CuTaxGroupCP)
                    throw new Exception("Le code de taxe dans la tâche(" + inTrans.taxGroupCP + ") n'est pas le même que celui du client " + customer.CuTaxGroupCP);

                // GetTaxGroup returns null for 0 and GetTaxes then leaves the cache empty, so no
                // tax lines are added and SetTaxRatesForItem records nothing.
                TaxGroupClass taxGroup = GetTaxGroup(inTrans.taxGroupCP);
                cachedTaxes = GetTaxes(taxGroup, cachedTaxes);

                // The line count starts as items plus one tax line per tax; the project line and
                // the shipping line are added to it later with TANumLines++.
                transaction.TANumLines = inTrans.listItems.Count + cachedTaxes.Count;
                transaction.InTaxGroupCP = inTrans.taxGroupCP;
                transaction.InInvoiceType = type;
                transaction.InDescription = inTrans.descriptionTransaction;
                transaction.InCurrentDay = 1;
                transaction.InTransactionActive = 1;
                transaction.InDate = inTrans.dateTransaction;
                transaction.InReference = inTrans.referenceNumber;
                // The customer's card position, territory, project, bill-to, receivable and
                // shipping fields are copied into the header, so the transaction carries the
                // customer's settings as they are at save time.
                transaction.InCustomerSupplierCP = customer.Key_CuCardPos;
                transaction.InTerritoryCP = customer.CuTerritoryCP;
                transaction.InTerritoryNumber = customer.CuTerritoryNumber;
                if (Global.GetSDKVersion() >= 27)
                {
                    ((ITransaction027)transaction).InTermNumber = customer.CuTermNumber;
                    // The term number and its description, read by the customer's term card
                    // position, are set only from version 27 on.
                    transaction.InTermDescription = getPaymentTermDescriptionByCP(customer.CuTermCP);
                }
                transaction.InProjectCP = customer.CuProjectCP;
                transaction.InProjectNumber = customer.CuProjectNumber;
                if (LOG.IsDebugEnabled)
                    LOG.Debug("customer.CuProjectCP = " + customer.CuProjectCP + " customer.CuProjectNumber = " + customer.CuProjectNumber);
                transaction.InInvoicedToCP = customer.CuInvoicedToCP;
                transaction.InInvoicedToNumber = customer.CuInvoicedToNumber;
                transaction.InReceivableOffset = customer.CuReceivable;
                // A salesmanNumber of -1 takes the customer's sales representative; any other
                // number must exist or getSalesRepCP throws and the save fails.
                if (inTrans.salesmanNumber == -1)
                {
                    transaction.InSalesRepCP = customer.CuSalesRepCP;
                }
                else
                {
                    transaction.InSalesRepCP = getSalesRepCP(inTrans.salesmanNumber);
                }
                transaction.InShippingCP = customer.CuShippingCP;
                transaction.InShippingNumber = customer.CuShippingNumber;

                int lineIndex = 0;
                bool projectSpecified = false;
                // A customer project is used when its cp is non-zero and its number is neither
                // empty nor "0". Orders carry it only in the header; invoices also get a posting
                // line at index 1 with line number 0, which moves every item line down by one.
                if (customer.CuProjectCP != 0
                    && !string.IsNullOrEmpty(customer.CuProjectNumber)
                    && !customer.CuProjectNumber.Trim().Equals("0"))
                {
                    if (type == InvoicingType.ITp_Order)
                    {
                        transaction.InProjectNumber = customer.CuProjectNumber;
                        transaction.InProjectCP = customer.CuProjectCP;
                    }
                    else
                    {
                        projectSpecified = true;

                        transaction.TANumLines++;
                        lineIndex++;
                        transaction.set_ILType(lineIndex, InvoicingLineType.IL_Posting);
                        transaction.set_ILLineNumber(lineIndex, 0);
                        transaction.set_ILProjectNumber(lineIndex, customer.CuProjectNumber);
                        transaction.set_ILProjectCP(lineIndex, customer.CuProjectCP);
                        if (LOG.IsDebugEnabled)
                        {
                            LOG.Debug("-------- Set project CP --------");
                            LOG.Debug("transaction.ILType[" + lineIndex + "] = " + InvoicingLineType.IL_Posting);
                            LOG.Debug("transaction.ILLineNumber[" + lineIndex + "] = " + transaction.get_ILLineNumber(lineIndex));
                            LOG.Debug("transaction.ILProjectNumber[" + lineIndex + "] = " + transaction.get_ILProjectNumber(lineIndex));
                            LOG.Debug("transaction.ILProjectCP[" + lineIndex + "] = " + transaction.get_ILProjectCP(lineIndex));
                            LOG.Debug("--------------------------------");
                        }
                    }
                }

                // Item lines get line numbers 1 to n in ILLineNumber, while lineIndex runs one
                // ahead when the project posting line was added.
                for (int i = 0; i < inTrans.listItems.Count; i++)
                {
                    lineIndex++;
                    ProductClass acoProduct = null;

                    transaction.set_ILType(lineIndex, type == InvoicingType.ITp_Order ? InvoicingLineType.IL_Order : InvoicingLineType.IL_Invoicing);
                    transaction.set_ILLineNumber(lineIndex, i + 1);
                    LOG.Debug("Description : inTrans.listItems[" + i + "].label = " + inTrans.listItems[i].label);
                    transaction.set_ILDescription(lineIndex, inTrans.listItems[i].label);
                    // The rebate fraction is stored as an integer times 10000: 0.15 becomes 1500.
                    // The selling price is reduced by the rebate, so price 20 with rebate 0.15
                    // gives 17, while the price before discount stays 20.
                    decimal rebate = new decimal(inTrans.listItems[i].rebate);
                    transaction.set_ILDiscountPercent(lineIndex, Convert.ToInt32(decimal.Multiply(rebate, new decimal(10000))));
                    if (inTrans.listItems[i].rebate > 0)
                    {
                        transaction.set_ILSellingPrice(lineIndex, inTrans.listItems[i].price - (inTrans.listItems[i].rebate * inTrans.listItems[i].price));
                    }
                    else
                    {
                        transaction.set_ILSellingPrice(lineIndex, inTrans.listItems[i].price);
                    }
                    LOG.Debug("transaction.ILSellingPrice[" + i + "] = " + transaction.get_ILSellingPrice(lineIndex));
                    transaction.set_ILPriceBeforeDiscount(lineIndex, inTrans.listItems[i].price);
                    transaction.set_ILOrderedQty(lineIndex, inTrans.listItems[i].quantity);
                    // Orders record the ordered quantity with nothing invoiced; invoices invoice
                    // the full quantity.
                    transaction.set_ILInvoicedQty(lineIndex, type == InvoicingType.ITp_Order ? 0 : inTrans.listItems[i].quantity);

                    // An item without a product becomes a product-group line: group 0 is allowed
                    // only when quantity and price are both 0, and any other group must exist with
                    // a non-zero value at index 0.
                    if (inTrans.listItems[i].product == null)
                    {
                        transaction.set_ILProductCP(lineIndex, 0);
                        transaction.set_ILProductNumber(lineIndex, null);
                        ValidateDefaultProductGroupCardPos(inTrans.listItems[i].productGroupNumber, inTrans.listItems[i].quantity == 0 && inTrans.listItems[i].price == 0);
                        transaction.set_ILProductGroupNumber(lineIndex, inTrans.listItems[i].productGroupNumber);
                    }
                    else
                    {
                        // A product card position takes precedence: the number on file replaces
                        // product.code, and the lookup by number that follows must succeed or the
                        // save fails.
                        if (inTrans.listItems[i].product.cp > 0)
                        {
                            acoProduct = GetAcoProductByCP(inTrans.listItems[i].product.cp);
                            if (acoProduct != null)
                            {
                                inTrans.listItems[i].product.code = acoProduct.PrNumber;
                                LOG.Debug("inTrans.listItems[" + i + "].product.code = " + inTrans.listItems[i].product.code);
                            }
                        }
                        acoProduct = GetAcoProductByNumber(inTrans.listItems[i].product.code);
                        if (acoProduct == null)
                            throw new Exception("Le produit " + inTrans.listItems[i].product.description + " n'existe pas");

                        LOG.Debug("Calling processProductItem");
                        // Runs before the product number and card position are written; for items
                        // with specs it sets the descriptors and the matching product item card
                        // position on this line.
                        processProductItem(inTrans.listItems[i], transaction, acoProduct, lineIndex);
                        LOG.Debug("processProductItem completed");

                        // The product number is trimmed before it is written; an empty or null
                        // primary key number leaves the line's product number unset while the card
                        // position is still written.
                        if (!string.IsNullOrEmpty(acoProduct.PKey_PrNumber))
                            transaction.set_ILProductNumber(lineIndex, acoProduct.PKey_PrNumber.Trim());
                        transaction.set_ILProductCP(lineIndex, acoProduct.Key_PrCardPos);
                        LOG.Debug("transaction.ILProductCP[" + i + "] = " + transaction.get_ILProductCP(lineIndex));
                        transaction.set_ILProductGroupCP(lineIndex, acoProduct.PrProductGroupCP);
                    }
                    // Item lines carry no project; the project lives only in the header or on the
                    // posting line.
                    transaction.set_ILProjectCP(lineIndex, 0);
                    transaction.set_ILProjectNumber(lineIndex, "");
                    // Adds exactly one entry per item to taxRates when a tax group exists, so
                    // taxRates[i] lines up with listItems[i] for computeTaxTotals.
                    SetTaxRatesForItem(customer, inTrans, taxGroup, taxRates, cachedTaxes, i, acoProduct);
                }

                // Returns the last line index written, after the shipping and tax lines; the
                // transport pseudo item it adds to listItems stays there until after the
                // addresses.
                lineIndex = computeTaxTotals(inTrans, transaction, taxGroup, taxRates, cachedTaxes, lineIndex, projectSpecified);

                // Set invoicing address
                if (customer.CuInvoicedToCP == 0)
                {
                    // Null text fields are written as empty strings; phone numbers are copied as
                    // returned.
                    transaction.InAddress = customer.CuAddress ?? "";
                    transaction.InCareOf = customer.CuCareOf ?? "";
                    transaction.InCity = customer.CuCity ?? "";
                    transaction.InName = customer.CuName ?? "";
                    transaction[PhoneType.Ph_Min] = customer.get_CuPhoneNumber(PhoneType.Ph_Min);
                    transaction[PhoneType.Ph_Fax] = customer.get_CuPhoneNumber(PhoneType.Ph_Fax);
                    transaction.InPostalCode = customer.CuPostalCode ?? "";

                    if (inTrans.shippingInfo != null)
                    {
                        transaction.InShipAddress = inTrans.shippingInfo.address ?? "";
                        transaction.InShipCareOf = inTrans.shippingInfo.careOf ?? "";
                        transaction.InShipCity = inTrans.shippingInfo.city ?? "";
                        transaction.InShipName = inTrans.shippingInfo.name ?? "";
                        transaction.InShipPostalCode = inTrans.shippingInfo.postalCode ?? "";
                        transaction.set_InShipPhoneNumber(PhoneType.Ph_Min, inTrans.shippingInfo.phoneMain);
                        transaction.set_InShipPhoneNumber(PhoneType.Ph_Fax, inTrans.shippingInfo.fax);
                    }
                }
                else
                {
                    CustomerClass invoiceTo = GetAcoCustomerByNumber(customer.CuInvoicedToNumber);
                    transaction.InAddress = invoiceTo.CuAddress ?? "";
                    transaction.InCareOf = invoiceTo.CuCareOf ?? "";
                    transaction.InCity = invoiceTo.CuCity ?? "";
                    transaction.InName = invoiceTo.CuName ?? "";
                    transaction.InPostalCode = invoiceTo.CuPostalCode ?? "";
                    transaction[PhoneType.Ph_Min] = invoiceTo.get_CuPhoneNumber(PhoneType.Ph_Min);
                    transaction[PhoneType.Ph_Fax] = invoiceTo.get_CuPhoneNumber(PhoneType.Ph_Fax);

                    transaction.InShipAddress = customer.CuAddress ?? "";
                    transaction.InShipCareOf = customer.CuCareOf ?? "";
                    transaction.InShipCity = customer.CuCity ?? "";
                    transaction.InShipName = customer.CuName ?? "";
                    transaction.InShipPostalCode = customer.CuPostalCode ?? "";

                    transaction.set_InShipPhoneNumber(PhoneType.Ph_Min, customer.get_CuPhoneNumber(PhoneType.Ph_Min));
                    transaction.set_InShipPhoneNumber(PhoneType.Ph_Fax, customer.get_CuPhoneNumber(PhoneType.Ph_User2));
                }
                ClearItemFields(transaction, inTrans.listItems.Count + cachedTaxes.Count + (projectSpecified ? 1 : 0));
                LogItemFields(transaction);
                // The transport pseudo item is taken out of the caller's listItems again, so a
                // retry saves the caller's items only.
                inTrans.listItems.RemoveAll(item => item.label == "____TRANSPORT____");

                // Invoices are added directly. Orders set the primary key type and receivable,
                // reserve a number when new, copy the key number into InInvoiceNumber, and then
                // either add the card or modify the order at orderCp.
                if (type == InvoicingType.ITp_Min)
                {
                    error = transaction.AddCard();
                }
                else
                {
                    transaction.PKey_InInvoiceType = (int)transaction.InInvoiceType;
                    transaction.PKey_InReceivable = transaction.InReceivableOffset;

                    if (reserveNumber)
                    {
                        error = transaction.ReserveCardNumber();
                        // An expired subscription is raised as its own exception type so
                        // SaveTransactionWithRetry can renew the licence and retry once.
                        if(error == (int) AcombaStatus.EXPIRED_SUBSCRIPTION)
                        {
                            throw new exceptions.AcombaExpiredSubscriptionException();
                        }
                        if (error != AcombaStatus.SUCCESS)
                            throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
                    }

                    transaction.InInvoiceNumber = transaction.PKey_InInvoiceNumber;

                    if (reserveNumber)
                        error = transaction.AddCard();
                    else
                    {
                        // ModifyOrder saves over the order at orderCp, the card reserved earlier
                        // in this call.
                        error = transaction.ModifyOrder(orderCp, true);
                    }
                }
                if (error == (int)AcombaStatus.EXPIRED_SUBSCRIPTION)
                {
                    throw new exceptions.AcombaExpiredSubscriptionException();
                }
                else if (error != (int)AcombaStatus.SUCCESS)
                {
                    throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));
                }

                // For orders this is the reserved or existing key number; for invoices it is what
                // the transaction object holds after AddCard.
                return transaction.InInvoiceNumber;
            }
            catch (Exception e)
            {
                // The transaction object is logged before the exception is rethrown; the finally
                // still releases the reservation.
                LOG.Error(transaction.ToString(), e);
                throw e;
            }
            finally
            {
                // finally to always cancel the preallocated
                if (reserveNumber)
                    transaction.FreeCardNumber();
                else
                    transaction.FreeCard();
            }
        }

        /// <summary>
        /// Clears all fields of a transaction or order from start until the last line
        /// </summary>
        /// <param name="transaction">The transaction to clear</param>
        /// <param name="start">The start line. You can set it to the index of the last item added.</param>
        private void ClearItemFields(ITransaction transaction, int start)
        {
            LOG.Debug("ClearItemFields start:" + start);
            // Lines start + 1 through 100 are blanked, including tax rate and unit tax amount in
            // tax slots 1 to 5, so start 0 blanks all 100 lines.
            for (int i = start + 1; i <= 100; i++)
            {
                transaction.set_ILType(i, default(InvoicingLineType));
                transaction.set_ILLineNumber(i, 0);
                transaction.set_ILDescription(i, "");
                transaction.set_ILSellingPrice(i, 0);
                transaction.set_ILPriceBeforeDiscount(i, 0);
                transaction.set_ILOrderedQty(i, 0);
                transaction.set_ILInvoicedQty(i, 0);
                transaction.set_ILProductNumber(i, "");
                transaction.set_ILProductCP(i, 0);
                transaction.set_ILProductGroupCP(i, 0);
                transaction.set_ILCharterCP(i, 0);
                transaction.set_ILTotalAmount(i, 0);
                transaction.set_ILProjectCP(i, 0);
                transaction.set_ILProductNumber(i, "");
                for (int s = 1; s <= 5; s++)
                {
                    transaction.set_ILTaxLineRate(i, s, 0);
                    transaction.set_ILUnitTaxAmount(i, s, 0);
                }
            }
        }

        /// <summary>
        /// Debug-only dump of the line fields; it also prints five lines past TANumLines, which
        /// shows any data left beyond the counted lines.
        /// </summary>
        private void LogItemFields(ITransaction transaction)
        {
            if (!LOG.IsDebugEnabled)
                return;

            LOG.Debug("transaction.TANumLines = " + transaction.TANumLines);
            for (int i = 1; i <= (transaction.TANumLines + 5); i++)
            {
                LOG.Debug("-----------------------------------------------------------------------------------");
                LOG.Debug("     transaction.ILType[ " + i + "] = " + transaction.get_ILType(i));
                LOG.Debug("     transaction.ILLineNumber[" + i + "] = " + transaction.get_ILLineNumber(i));
                LOG.Debug("     transaction.ILDescription[" + i + "] = " + transaction.get_ILDescription(i));
                LOG.Debug("     transaction.ILSellingPrice[" + i + "] = " + transaction.get_ILSellingPrice(i));
                LOG.Debug("     transaction.ILPriceBeforeDiscount[" + i + "] = " + transaction.get_ILPriceBeforeDiscount(i));
                LOG.Debug("     transaction.ILOrderedQty[" + i + "] = " + transaction.get_ILOrderedQty(i));
                LOG.Debug("     transaction.ILInvoicedQty[" + i + "] = " + transaction.get_ILInvoicedQty(i));
                LOG.Debug("     transaction.ILProductNumber[" + i + "] = " + transaction.get_ILProductNumber(i));
                LOG.Debug("     transaction.ILProductCP[" + i + "] = " + transaction.get_ILProductCP(i));
                LOG.Debug("     transaction.ILProductGroupCP[" + i + "] = " + transaction.get_ILProductGroupCP(i));
                LOG.Debug("     transaction.ILCharterCP[" + i + "] = " + transaction.get_ILCharterCP(i));
                LOG.Debug("     transaction.ILTotalAmount[" + i + "] = " + transaction.get_ILTotalAmount(i));
                LOG.Debug("     transaction.ILProjectCP[" + i + "] = " + transaction.get_ILProjectCP(i));
                LOG.Debug("     transaction.ILProjectNumber[" + i + "] = " + transaction.get_ILProjectNumber(i));
                LOG.Debug("-----------------------------------------------------------------------------------");
            }
        }




        [WebMethod]
        [SoapHeader("acombaSoapHeader", Direction = SoapHeaderDirection.Out)]
        public string OrderToInvoice(Order inOrder)
        {
            acombaSoapHeader.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            int error = 0;
            string invoiceNumber = "";
            string checkAmountOfDepositPaidMessage = null;
            int invoiceCP = 0;
            int transactionCP = 0;
            lock (lockObject)
            {
                try
                {
                    Global.Login();
                    if (!isFine())
                        throw new Exception(ConfigurationManager.AppSettings["State"]);

                    LOG.Info("OrderToInvoice : " + inOrder.ToString());
                    TransactionClass acoTransaction = new TransactionClass();

                    ITransaction newAcoTransaction;
                    if (Global.GetSDKVersion() < 27)
                        newAcoTransaction = new TransactionClass() as ITransaction;
                    else
                        newAcoTransaction = new Transaction027Class() as ITransaction;

                    try
                    {
                        // A 0 from GetOrderCPByNumber is passed to ReserveCard as is, and any
                        // failure of ReserveCard is reported as "Cannot find order".
                        transactionCP = GetOrderCPByNumber(inOrder.number);

                        error = acoTransaction.ReserveCard(transactionCP);
                        if (error != AcombaStatus.SUCCESS)
                            throw new Exception("Cannot find order");

                        newAcoTransaction.BlankCard();
                        newAcoTransaction.InCustomerSupplierCP = acoTransaction.InCustomerSupplierCP;
                        newAcoTransaction.InOrderCP = transactionCP;
                        newAcoTransaction.InDescription = acoTransaction.InDescription;

                        // The customer is read again by the order's customer card position, so
                        // territory, project, bill-to, receivable and term come from the customer
                        // as it is now, while the sales representative comes from the order.
                        CustomerClass customer = GetAcoCustomerByCP(acoTransaction.InCustomerSupplierCP);

                        newAcoTransaction.InTerritoryCP = customer.CuTerritoryCP;
                        newAcoTransaction.InDate = acoTransaction.InDate;
                        newAcoTransaction.InProjectCP = customer.CuProjectCP;
                        newAcoTransaction.InReference = acoTransaction.InReference;
                        newAcoTransaction.InDescription = acoTransaction.InDescription;
                        newAcoTransaction.InInvoicedToCP = customer.CuInvoicedToCP;
                        newAcoTransaction.InReceivableOffset = customer.CuReceivable;
                        // The order's card position goes into InOrderCP and its number into
                        // InAssociatedOrder.
                        newAcoTransaction.InAssociatedOrder = acoTransaction.InInvoiceNumber;

                        if (Global.GetSDKVersion() >= 27)
                        {
                            ((ITransaction027)newAcoTransaction).InTermNumber = customer.CuTermNumber;
                            newAcoTransaction.InTermDescription = getPaymentTermDescriptionByCP(customer.CuTermCP);
                        }

                        newAcoTransaction.InSalesRepCP = acoTransaction.InSalesRepCP;

                        if (customer.CuInvoicedToCP == 0)
                        {
                            newAcoTransaction.InAddress = customer.CuAddress != null ? customer.CuAddress : "";
                            newAcoTransaction.InCareOf = customer.CuCareOf != null ? customer.CuCareOf : "";
                            newAcoTransaction.InCity = customer.CuCity != null ? customer.CuCity : "";
                            newAcoTransaction.InName = customer.CuName != null ? customer.CuName : "";
                            newAcoTransaction[PhoneType.Ph_Min] = customer.get_CuPhoneNumber(PhoneType.Ph_Min);
                            newAcoTransaction[PhoneType.Ph_Fax] = customer.get_CuPhoneNumber(PhoneType.Ph_Fax);
                            newAcoTransaction.InPostalCode = customer.CuPostalCode != null ? customer.CuPostalCode : "";

                            newAcoTransaction.InShipAddress = acoTransaction.InShipAddress != null ? acoTransaction.InShipAddress : "";
                            newAcoTransaction.InShipCareOf = acoTransaction.InShipCareOf != null ? acoTransaction.InShipCareOf : "";
                            newAcoTransaction.InShipCity = acoTransaction.InShipCity != null ? acoTransaction.InShipCity : "";
                            newAcoTransaction.InShipName = acoTransaction.InShipName != null ? acoTransaction.InShipName : "";
                            newAcoTransaction.InShipPostalCode = acoTransaction.InShipPostalCode != null ? acoTransaction.InShipPostalCode : "";
                            newAcoTransaction.set_InShipPhoneNumber(PhoneType.Ph_Min, acoTransaction.get_InShipPhoneNumber(PhoneType.Ph_Min));
                            newAcoTransaction.set_InShipPhoneNumber(PhoneType.Ph_Fax, acoTransaction.get_InShipPhoneNumber(PhoneType.Ph_Fax));
                        }
                        else
                        {
                            CustomerClass invoiceTo = GetAcoCustomerByNumber(customer.CuInvoicedToNumber);
                            newAcoTransaction.InAddress = invoiceTo.CuAddress ?? "";
                            newAcoTransaction.InCareOf = invoiceTo.CuCareOf ?? "";
                            newAcoTransaction.InCity = invoiceTo.CuCity ?? "";
                            newAcoTransaction.InName = invoiceTo.CuName ?? "";
                            newAcoTransaction.InPostalCode = invoiceTo.CuPostalCode ?? "";
                            newAcoTransaction[PhoneType.Ph_Min] = invoiceTo.get_CuPhoneNumber(PhoneType.Ph_Min);
                            newAcoTransaction[PhoneType.Ph_Fax] = invoiceTo.get_CuPhoneNumber(PhoneType.Ph_Fax);

                            newAcoTransaction.InShipAddress = customer.CuAddress ?? "";
                            newAcoTransaction.InShipCareOf = customer.CuCareOf ?? "";
                            newAcoTransaction.InShipCity = customer.CuCity ?? "";
                            newAcoTransaction.InShipName = customer.CuName ?? "";
                            newAcoTransaction.InShipPostalCode = customer.CuPostalCode ?? "";

                            newAcoTransaction.set_InShipPhoneNumber(PhoneType.Ph_Min, customer.get_CuPhoneNumber(PhoneType.Ph_Min));
                            newAcoTransaction.set_InShipPhoneNumber(PhoneType.Ph_Fax, customer.get_CuPhoneNumber(PhoneType.Ph_User2));
                        }

                        List<object> cachedTaxes = new List<object>();
                        // Taxes come from the tax group sent in inOrder, not from the stored
                        // order; they are used only to set ILCharterCP on the copied tax lines.
                        TaxGroupClass taxGroup = GetTaxGroup(inOrder.taxGroupCP);
                        cachedTaxes = GetTaxes(taxGroup, cachedTaxes);

                        // The invoice gets as many lines as the order, copied by position, so line
                        // i of the invoice is line i of the order.
                        newAcoTransaction.TANumLines = acoTransaction.TANumLines;

                        int numberItems = 0;
                        for (int i = 1; i <= newAcoTransaction.TANumLines; i++)
                        {
                            // Lines numbered up to 990 are copied as item lines with the invoiced
                            // quantity equal to the ordered quantity, so the whole order is
                            // invoiced; ILKeepBO and the five tax rate lines are copied unchanged.
                            if (acoTransaction.get_ILLineNumber(i) < 991)
                            {
                                numberItems++;
                                newAcoTransaction.set_ILLineNumber(i, acoTransaction.get_ILLineNumber(i));
                                newAcoTransaction.set_ILType(i, InvoicingLineType.IL_Min);
                                newAcoTransaction.set_ILProductNumber(i, acoTransaction.get_ILProductNumber(i));
                                newAcoTransaction.set_ILProductCP(i, acoTransaction.get_ILProductCP(i));
                                newAcoTransaction.set_ILDescription(i, acoTransaction.get_ILDescription(i));
                                newAcoTransaction.set_ILOrderedQty(i, acoTransaction.get_ILOrderedQty(i));
                                newAcoTransaction.set_ILInvoicedQty(i, acoTransaction.get_ILOrderedQty(i));
                                newAcoTransaction.set_ILPriceBeforeDiscount(i, acoTransaction.get_ILPriceBeforeDiscount(i));
                                newAcoTransaction.set_ILSellingPrice(i, acoTransaction.get_ILSellingPrice(i));
                                newAcoTransaction.set_ILProductGroupCP(i, acoTransaction.get_ILProductGroupCP(i));
                                newAcoTransaction.set_ILKeepBO(i, acoTransaction.get_ILKeepBO(i));

                                for (int j = 1; j <= 5; j++)
                                {
                                    newAcoTransaction.set_ILTaxLineRate(i, j, acoTransaction.get_ILTaxLineRate(i, j));
                                }
                            }
                            else
                            {
                                // Higher line numbers keep their type, product card position,
                                // product number and total; ILCharterCP is taken from the cached
                                // tax whose TaNumber equals the line's product number, and stays
                                // unset when none matches.
                                newAcoTransaction.set_ILLineNumber(i, acoTransaction.get_ILLineNumber(i));
                                newAcoTransaction.set_ILType(i, acoTransaction.get_ILType(i));
                                newAcoTransaction.set_ILProductCP(i, acoTransaction.get_ILProductCP(i));

                                for (int t = 0; t < cachedTaxes.Count; t++)
                                {
                                    if (acoTransaction.get_ILProductNumber(i) == null)
                                    {
                                        LOG.Debug("order.ILProductNumber[" + i + "] ==> null !!");
                                    }
                                    else if (acoTransaction.get_ILProductNumber(i).Equals(Global.GetSDKVersion() < 29 ? (cachedTaxes[t] as TaxClass).TaNumber : (cachedTaxes[t] as Tax029Class).TaNumber))
                                    {
                                        newAcoTransaction.set_ILCharterCP(i, Global.GetSDKVersion() < 29 ? (cachedTaxes[t] as TaxClass).TaCollectedTaxesCharterCP : (cachedTaxes[t] as Tax029Class).TaCollectedTaxesCharterCP);
                                        break;
                                    }
                                }

                                newAcoTransaction.set_ILProductNumber(i, acoTransaction.get_ILProductNumber(i));
                                newAcoTransaction.set_ILTotalAmount(i, acoTransaction.get_ILTotalAmount(i));
                            }
                        }

                        // numberItems counts only the lines copied as items; positions 1 to
                        // numberItems each keep the same old and new position, and LPKeepBO is -1
                        // for each.
                        newAcoTransaction.TANumPositions = numberItems;
                        for (int i = 1; i <= numberItems; i++)
                        {
                            newAcoTransaction.set_LPOldPosition(i, i);
                            newAcoTransaction.set_LPNewPosition(i, i);
                            newAcoTransaction.set_LPKeepBO(i, -1);
                        }

                        newAcoTransaction.InCurrentDay = 1;

                        error = newAcoTransaction.OrderToInvoice(transactionCP);

                        if (error != AcombaStatus.SUCCESS)
                            throw new Exception("Erreur : " + Global.acomba.GetErrorMessage(error));

                        // The new invoice's card position comes back in Var_InvoiceCP; reading
                        // that card gives the invoice number returned to the caller.
                        invoiceCP = newAcoTransaction.Var_InvoiceCP;
                        newAcoTransaction.GetCard(invoiceCP);
                        invoiceNumber = newAcoTransaction.InInvoiceNumber;
                        newAcoTransaction.FreeCard();
                    }
                    catch (Exception e)
                    {
                        LOG.Error(acoTransaction.ToString(), e);
                        throw e;
                    }
                    finally
                    {
                        // The order card is freed here, before the deposit step, which then reads
                        // InDepositIsPresent and InCustomerSupplierCP from acoTransaction.
                        acoTransaction.FreeCard();
                    }

                    try
                    {
                        #region Gérer les dépôts existants
                        // A deposit is looked up through key 12 of the receivable invoices on the
                        // order's card position; only a found record leads to a payment.
                        if (acoTransaction.InDepositIsPresent != 0)
                        {
                            InvoiceARClass acoInvAR = new InvoiceARClass();
                            acoInvAR.Key_InOrderCP = transactionCP;
                            CustomerPaymentClass acoPayment = new CustomerPaymentClass();

                            int retPos = acoInvAR.SearchKey(12, true);
                            if (retPos == AcombaStatus.SUCCESS)
                            {
                                if (LOG.IsDebugEnabled)
                                {
                                    LOG.Debug("Deposit found : ");
                                    LOG.Debug(" *** invoiceAR.InDepositIsPresent = " + acoInvAR.InDepositIsPresent);
                                    LOG.Debug(" *** invoiceAR.InOrderCP = " + acoInvAR.InOrderCP);
                                    LOG.Debug(" *** invoiceAR.InTransactionTotal = " + acoInvAR.InTransactionTotal);
                                    LOG.Debug("-----------------------------------------------------");
                                }

                                // The payment is made for the order's customer against the
                                // receivable of the deposit record, dated now, with the deposit's
                                // payment mode in slot 1.
                                acoPayment.CPCustomerCP = acoTransaction.InCustomerSupplierCP;
                                acoPayment.CPReceivable = acoInvAR.InReceivableOffset;
                                acoPayment.CPPaymentType = PaymentARType.PM_Min;
                                acoPayment.CPCurrentDay = 1;
                                acoPayment.CPPaymentDate = DateTime.Now;
                                acoPayment[1] = acoInvAR.InDepositPaymentMode;

                                //****************************************
                                //             Solde du dépôt
                                //****************************************

                                int res = acoPayment.GetDepositBalance(transactionCP);
                                if (res != AcombaStatus.SUCCESS)
                                {
                                    checkAmountOfDepositPaidMessage = Global.GetErrorMessage(res);
                                }
                                else
                                {
                                    //****************************************
                                    //          Reporter le dépôt
                                    //****************************************
                                    if (acoPayment.Var_BalanceAmount > 0)
                                    {
                                        // At most the invoice total is applied: a balance of 500
                                        // on an invoice of 320 applies 320, and a balance of 0 or
                                        // less applies nothing.
                                        double depositAmount = Math.Min(acoPayment.Var_BalanceAmount, newAcoTransaction.InTransactionTotal);
                                        LOG.Info("customerPayment.AddInvoicingPayment(" + invoiceCP + ", " + transactionCP + ",  " + depositAmount + ")");
                                        int ret = acoPayment.AddInvoicingPayment(invoiceCP, transactionCP, depositAmount);
                                        if (ret != AcombaStatus.SUCCESS)
                                        {
                                            checkAmountOfDepositPaidMessage = "Erreur en ajoutant le dépôt dans une facture. " + Global.GetErrorMessage(ret);
                                            LOG.Error(checkAmountOfDepositPaidMessage);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        LOG.Error(acoTransaction.ToString(), e);
                        throw e;
                    }

                }
                finally
                {
                    Global.Logout();
                }
            }

            LOG.Info("Facture # " + invoiceNumber + " créée");
            // A deposit problem turns the result into number|message, for example "1234|Erreur
            // ..."; callers that expect a bare number need to split on the bar.
            if(checkAmountOfDepositPaidMessage == null)
                return invoiceNumber;
            else
                return invoiceNumber + "|" + checkAmountOfDepositPaidMessage;
        }

        /// <summary>
        /// 0 means no tax group and returns null; any other position must be readable or the save
        /// fails with the engine's message.
        /// </summary>
        private TaxGroupClass GetTaxGroup(int taxGroupCp)
        {
            if (taxGroupCp == 0)
                return null;

            TaxGroupClass taxGroup = new TaxGroupClass();
            int errorTaxGroup = taxGroup.GetCard(taxGroupCp);

            if (errorTaxGroup != AcombaStatus.SUCCESS)
                throw new Exception("Le groupe de taxes n'a pas pu être lu - " + Global.acomba.GetErrorMessage(errorTaxGroup));

            return taxGroup;
        }

        /// <summary>
        /// Appends one tax card per filled slot of the group, stopping at the first empty slot (0),
        /// and returns the same list it was given. The card type depends on the SDK version
        /// (TaxClass before 29, Tax029Class from 29 on), which is why the list holds object; its
        /// readers cast with the same version test.
        /// </summary>
        private List<object> GetTaxes(TaxGroupClass taxGroup, List<object> taxes)
        {
            int error = 0;
            if (taxGroup == null)
                return taxes;

            for (int i = 1; i <= 5; i++)
            {
                if (taxGroup[i] == 0)
                {
                    break;
                }
                object tax = null;
                if (Global.GetSDKVersion() < 29)
                {
                    tax = new TaxClass();
                    error = (tax as TaxClass).GetCard(taxGroup[i]);
                }
                else
                {
                    tax = new Tax029Class();
                    error = (tax as Tax029Class).GetCard(taxGroup[i]);
                }

                if (error != AcombaStatus.SUCCESS)
                    throw new Exception("Erreur: " + Global.acomba.GetErrorMessage(error));

                taxes.Add(tax);
            }

            return taxes;
        }

        /// <summary>
        /// Adds the per-tax rates of one item to taxRates. No group adds nothing. Non-taxable items
        /// and items without a tax exception get null, meaning the group's default rates. With a
        /// readable exception the item gets one Tax per group slot 1 to 5: a zero-rate Tax when the
        /// customer lists that tax among its exempted taxes, otherwise the exception's rate for
        /// that tax, or null when the exception does not cover it.
        /// </summary>
        private void SetTaxRatesForItem(CustomerClass customer, Transaction inTrans, TaxGroupClass taxGroup, List<List<Tax>> taxRates, List<object> cachedTaxes, int index, ProductClass product)
        {
            int error = 0;
            if (taxGroup == null)
                return;

            if (!inTrans.listItems[index].taxable)
            {
                taxRates.Add(null);
                return;
            }

            if (inTrans.listItems[index].taxExceptionCp == 0)
            {
                taxRates.Add(null);
            }
            else
            {
                TransactionItem item = inTrans.listItems[index];
                LOG.Info("    SetTaxRatesForItem " + item.label + " - exceptionCP : " + item.taxExceptionCp);
                TaxExceptionClass taxException = new TaxExceptionClass();
                error = taxException.GetCard(item.taxExceptionCp);
                LOG.Debug("    error = taxException.GetCard(" + item.taxExceptionCp + "); ==>  " + error);
                if (error == AcombaStatus.SUCCESS)
                {
                    List<Tax> taxesForItem = new List<Tax>();
                    taxRates.Add(taxesForItem);
                    for (int i = 1; i <= 5; i++)
                    {
                        Tax tax = null;
                        // Five entries are added for each item, one per group slot;
                        // computeTaxTotals reads only the first cachedTaxes.Count of them, one per
                        // tax of the group.
                        int taxCP = taxGroup[i];
                        for (int c = 1; c <= 5; c++)
                        {
                            if (taxCP > 0 && customer[c] == taxCP)
                            {
                                LOG.Info("    customer.CuExemptedTaxCP : " + customer[c]);
                                tax = new Tax();
                                tax.numberOfTax = 0;
                                tax.value = 0;
                                taxesForItem.Add(tax);
                                break;
                            }
                        }

                        if (tax != null)
                            continue;

                        tax = GetTaxFromTaxException(taxCP, taxException);
                        taxesForItem.Add(tax);
                    }
                }
                else
                {
                    // An exception that cannot be read leaves the item on the group's default
                    // rates, and keeps the entries of the later items at their index.
                    taxRates.Add(null);
                }
            }
        }

        /// <summary>
        /// Finds the exception slot for a tax card position. Fixed-amount types give a Tax with
        /// only fixedAmount set; other types give the rate line and its rate, scaled as in toTax,
        /// or null when the tax card cannot be read. A tax the exception does not list gives null,
        /// so computeTaxTotals falls back to the group's default rate.
        /// </summary>
        private Tax GetTaxFromTaxException(int taxCp, TaxExceptionClass taxException)
        {
            for (int i = 1; i <= 5; i++)
            {
                if (taxException[i] == taxCp)
                {
                    Tax tax = new Tax();
                    if (taxException.get_TETaxType(i) == TaxType.TT_FixedAmount
                            || taxException.get_TETaxType(i) == TaxType.TT_TaxableFixedAmount)
                    {
                        tax.fixedAmount = taxException.get_TETaxAmount(i);
                    }
                    else
                    {
                        tax.taxable = taxException.get_TETaxType(i) == TaxType.TT_TaxableTax;
                        tax.numberOfTax = taxException.get_TETaxRateLine(i);

                        if (Global.GetSDKVersion() < 29)
                        {
                            TaxClass acoTax = new TaxClass();
                            int error = acoTax.GetCard(taxCp);
                            if (error == AcombaStatus.SUCCESS)
                            {
                                int taxValue = acoTax[taxException.get_TETaxRateLine(i)];
                                tax.value = taxValue / 10000.0;
                            }
                            else
                            {
                                tax = null;
                            }
                        }
                        else
                        {
                            Tax029Class acoTax = new Tax029Class();
                            int error = acoTax.GetCard(taxCp);
                            if (error == AcombaStatus.SUCCESS)
                            {
                                LOG.Debug("taxException.TETaxRateLine[i] = " + taxException.get_TETaxRateLine(i));
                                tax.value = acoTax.get_TaCompleteTaxRate(taxException.get_TETaxRateLine(i)) / 100.0;
                                LOG.Debug("tax.value = " + tax.value);
                            }
                            else
                            {
                                tax = null;
                            }
                        }

                        if (tax != null)
                            LOG.Debug("tax # " + i + " number " + tax.numberOfTax + " = " + tax.value);
                        else
                            LOG.Debug("tax # " + i + " par défaut ");
                    }
                    return tax;
                }
            }

            return null;
        }

        /// <summary>
        /// Rate of a cached tax at a rate line as a fraction: before version 29 the card's integer
        /// divided by 10000, from 29 on the complete rate divided by 100.
        /// </summary>
        private double GetTaxRate(object tax, int index)
        {
            if (Global.GetSDKVersion() < 29)
            {
                return (tax as TaxClass)[index] / 10000.0;
            }
            else
            {
                return (tax as Tax029Class).get_TaCompleteTaxRate(index) / 100.0;
            }
        }

        /// <summary>
        /// Writes each item line's tax rate lines and unit tax amounts and sums each tax over all
        /// items, then appends a shipping line when there is a transport fee and one tax line per
        /// cached tax carrying its sum. Returns the last line index written.
        /// </summary>
        private int computeTaxTotals(Transaction inTrans, ITransaction transaction, TaxGroupClass taxGroup, List<List<Tax>> taxRates, List<object> cachedTaxes, int lineIndex, bool projectSpecified)
        {
            LOG.Debug("projectSpecified = " + projectSpecified);
            double[] total = new double[cachedTaxes.Count];
            int lineShift = 1;
            if (projectSpecified)
                lineShift++;

            // Adds a pseudo item so the transport fee is taxed like the other items. This changes
            // the caller's listItems until SaveTransaction takes it out again.
            if (inTrans.transportFee > 0)
            {
                TransactionItem transport = new TransactionItem();
                transport.label = "____TRANSPORT____";
                transport.quantity = 1;
                transport.taxable = true;
                inTrans.listItems.Add(transport);
            }

            for (int i = 0; i < inTrans.listItems.Count; i++)
            {
                TransactionItem item = inTrans.listItems[i];
                LOG.Debug("compute taxTotals " + item.label + " " + item.taxable);

                decimal taxableAmount = new decimal();
                decimal unitTaxableAmount = new decimal();
                // The transport pseudo item's taxable amount is the fee rounded to cents, and its
                // tax rates land on line n + lineShift, the same line where the shipping line is
                // written below.
                if (inTrans.listItems[i].label.Equals("____TRANSPORT____"))
                {
                    taxableAmount = decimal.Round(new decimal(inTrans.transportFee), 2, MidpointRounding.AwayFromZero);
                    unitTaxableAmount = taxableAmount;
                }
                else
                {
                    LOG.Debug("transaction.ILSellingPrice[" + i + " + " + lineShift + "] = " + transaction.get_ILSellingPrice(i + lineShift));
                    // Amounts are rounded to cents away from zero: selling price 1.125 and
                    // quantity 2 give a taxable amount of 2.25 and a unit amount of 1.13.
                    taxableAmount = decimal.Round(new decimal(transaction.get_ILSellingPrice(i + lineShift) * item.quantity), 2, MidpointRounding.AwayFromZero);
                    unitTaxableAmount = decimal.Round(new decimal(transaction.get_ILSellingPrice(i + lineShift)), 2, MidpointRounding.AwayFromZero);
                }
                LOG.Debug("    taxableAmount = " + taxableAmount);

                for (int t = 1; t <= cachedTaxes.Count; t++)
                {
                    LOG.Debug("        tax # " + t);
                    decimal taxAmount = new decimal(0);
                    decimal unitTaxAmount = new decimal(0);
                    bool tt_taxable = false;

                    if (!item.taxable)
                    {
                        // Non-taxable items point each tax at a rate line whose rate is 0 and add
                        // nothing to the totals.
                        transaction.set_ILTaxLineRate(i + lineShift, t, GetTaxLineWithNoTax(cachedTaxes[t - 1]));
                    }
                    else
                    {
                        double rate = 0;
                        // Default rates apply when the item has no entry for this tax: i beyond
                        // taxRates, a null list for the item, or a null entry for this tax.
                        if (i >= taxRates.Count || taxRates[i] == null || taxRates[i][t - 1] == null)
                        {
                            rate = GetTaxRate(cachedTaxes[t - 1], taxGroup.get_TGDefaultTaxRate(t));
                            LOG.Debug("        rate (par défaut) = " + rate);
                            tt_taxable = taxGroup.get_TGTaxType(t) == TaxType.TT_TaxableTax;
                            decimal rateDecimal = new decimal(rate);
                            taxAmount += taxableAmount * rateDecimal;
                            unitTaxAmount += unitTaxableAmount * rateDecimal;
                            transaction.set_ILTaxLineRate(i + lineShift, t, taxGroup.get_TGDefaultTaxRate(t));

                        }
                        else
                        {
                            // A fixed-amount exception adds the amount to the tax and to the
                            // taxable base and writes no rate line for this tax.
                            if (taxRates[i][t - 1].fixedAmount != 0)
                            {
                                taxAmount += new decimal(taxRates[i][t - 1].fixedAmount);
                                taxableAmount += new decimal(taxRates[i][t - 1].fixedAmount);
                            }
                            else
                            {
                                taxAmount += taxableAmount * new decimal(taxRates[i][t - 1].value);
                                unitTaxAmount += unitTaxableAmount * new decimal(taxRates[i][t - 1].value);
                                LOG.Debug("        rate (exception de taxes) = " + new decimal(taxRates[i][t - 1].value));
                                transaction.set_ILTaxLineRate(i + lineShift, t, taxRates[i][t - 1].numberOfTax);
                            }

                            tt_taxable = taxRates[i][t - 1].taxable;
                        }
                        // The unrounded amount goes into the tax total, and the rounded amount is
                        // added to the base only for taxes marked taxable, so later taxes apply to
                        // it: base 100 with a first tax of 5% marked taxable makes the next tax
                        // apply to 105.
                        total[t - 1] += (double)taxAmount;
                        taxAmount = decimal.Round(taxAmount, 2, MidpointRounding.AwayFromZero);
                        if (tt_taxable)
                            taxableAmount += taxAmount;
                    }
                    LOG.Debug("        taxAmount = " + taxAmount);
                    LOG.Debug("        unitTaxAmount = " + unitTaxAmount);
                    transaction.set_ILUnitTaxAmount(i + lineShift, t, (double)unitTaxAmount);
                }

            }

            // Extra lines are numbered from 991: the shipping line takes 991 when present and the
            // tax lines follow, so two taxes are 992 and 993 with shipping and 991 and 992
            // without.
            int itemNumber = 990;

            if (inTrans.transportFee > 0)
            {
                itemNumber++;
                lineIndex++;
                transaction.set_ILType(lineIndex, InvoicingLineType.IL_Shipping);
                transaction.set_ILLineNumber(lineIndex, itemNumber);
                transaction.set_ILTotalAmount(lineIndex, (double)decimal.Round(new decimal(inTrans.transportFee), 2, MidpointRounding.AwayFromZero));

                transaction.TANumLines++;
            }

            if (cachedTaxes.Count > 0)
            {
                for (int t = 0; t < cachedTaxes.Count; t++)
                {
                    itemNumber++;
                    lineIndex++;
                    LOG.Debug("--------------------- lineIndex = " + lineIndex);
                    transaction.set_ILType(lineIndex, InvoicingLineType.IL_Tax);
                    transaction.set_ILLineNumber(lineIndex, itemNumber);
                    transaction.set_ILDescription(lineIndex, "");
                    transaction.set_ILPriceBeforeDiscount(lineIndex, 0);
                    transaction.set_ILOrderedQty(lineIndex, 0);
                    transaction.set_ILInvoicedQty(lineIndex, 0);
                    object tax = cachedTaxes[t];
                    transaction.set_ILProductNumber(lineIndex, Global.GetSDKVersion() < 29 ? (tax as TaxClass).TaNumber : (tax as Tax029Class).TaNumber);
                    transaction.set_ILCharterCP(lineIndex, Global.GetSDKVersion() < 29 ? (tax as TaxClass).TaCollectedTaxesCharterCP : (tax as Tax029Class).TaCollectedTaxesCharterCP);
                    LOG.Debug("=================> computeTaxTotals : transaction.ILCharterCP[" + lineIndex + "] = " + transaction.get_ILCharterCP(lineIndex));
                    // Each tax line carries the tax number, the tax card's
                    // TaCollectedTaxesCharterCP, the tax's card position from the group and its
                    // default rate line in slot t + 1; its total is the summed amount rounded to
                    // cents.
                    transaction.set_ILProductCP(lineIndex, taxGroup[t + 1]);
                    transaction.set_ILTaxLineRate(lineIndex, t + 1, taxGroup.get_TGDefaultTaxRate(t + 1));
                    transaction.set_ILTotalAmount(lineIndex, (double)decimal.Round(new decimal(total[t]), 2, MidpointRounding.AwayFromZero));
                    LOG.Debug("Tax # " + t + " total = " + transaction.get_ILTotalAmount(lineIndex));
                }
            }
            LOG.Debug("---------------------");
            if (LOG.IsDebugEnabled)
            {
                for (int q = 1; q <= lineIndex; q++)
                {
                    LOG.Debug("item description = |" + transaction.get_ILDescription(q) + "|");
                }
            }

            return lineIndex;
        }

        /// <summary>
        /// Returns the first rate line from 0 to 9 whose rate is 0 on this tax; a tax without a
        /// zero rate among them makes the save fail with the French message.
        /// </summary>
        private int GetTaxLineWithNoTax(object tax)
        {
            for (int i = 0; i < 10; i++)
            {
                if (Global.GetSDKVersion() < 29)
                {
                    if ((tax as TaxClass)[i] == 0)
                        return i;
                }
                else
                {
                    if ((tax as Tax029Class)[i] == 0)
                        return i;
                }
            }
            throw new Exception("Impossible de trouver un taux de taxe à 0");
        }

        /// <summary>
        /// Null when every ship-to field is null or empty, so an order without ship-to details has
        /// no shippingInfo; otherwise the fields are copied as stored.
        /// </summary>
        private ShippingInfo GetShippingInfo(InvoicingClass invoicing)
        {
            if(string.IsNullOrEmpty(invoicing.InShipAddress)
               && string.IsNullOrEmpty(invoicing.InShipCareOf)
               && string.IsNullOrEmpty(invoicing.InShipCity)
               && string.IsNullOrEmpty(invoicing.InShipName)
               && string.IsNullOrEmpty(invoicing.InShipPostalCode)
               && string.IsNullOrEmpty(invoicing.get_InShipPhoneNumber(PhoneType.Ph_Min))
               && string.IsNullOrEmpty(invoicing.get_InShipPhoneNumber(PhoneType.Ph_Fax))
                 )
                 return null;

            ShippingInfo shipInfo = new ShippingInfo();
            shipInfo.address = invoicing.InShipAddress;
            shipInfo.careOf = invoicing.InShipCareOf;
            shipInfo.city = invoicing.InShipCity;
            shipInfo.name = invoicing.InShipName;
            shipInfo.postalCode = invoicing.InShipPostalCode;
            shipInfo.phoneMain = invoicing.get_InShipPhoneNumber(PhoneType.Ph_Min);
            shipInfo.fax = invoicing.get_InShipPhoneNumber(PhoneType.Ph_Fax);

            return shipInfo;
        }

        /// <summary>
        /// For an item whose product has specs, writes each spec as an item descriptor on the line,
        /// then scans the product items of this product for one whose category item numbers equal
        /// the specs; its card position is set on the line. The scan does not stop at a match, so a
        /// later match replaces an earlier one. Without specs nothing is written.
        /// </summary>
        private void processProductItem(TransactionItem item, ITransaction transaction, ProductClass product, int indexLine)
        {
            if (item.product.specs==null || item.product.specs.Count==0)
                return;
            for (int k = 0; k < item.product.specs.Count; k++)
            {
                transaction.set_ILProductItemDescriptor(indexLine, k + 1, item.product.specs[k]);
            }

            ProductItemClass acoProductItem = new ProductItemClass();
            CategoryItemClass acoCategoryItem = new CategoryItemClass();

            acoProductItem.Key_PIProductNumber = product.PrNumber;
            int error = acoProductItem.FirstKey(1, true);
            
            
            while (error == AcombaStatus.SUCCESS)
            {
                List<string> allSpecs = new List<string>();
                for (int iPI = 1; iPI <= 3; iPI++)
                {
                    if (acoProductItem[iPI] != 0)
                    {
                        acoCategoryItem.GetCard(acoProductItem[iPI]);
                        allSpecs.Add(acoCategoryItem.CINumber);
                    }
                }
                // Specs must match in order and count: ["RED", "L"] matches an item with RED in
                // its first filled slot and L in the next, but not L then RED.
                if (acoProductItem.PIProductNumber == product.PrNumber && allSpecs.SequenceEqual(item.product.specs))
                {
                    transaction.set_ILProductItemCP(indexLine, acoProductItem.Key_PICardPos);
                }

                error = acoProductItem.NextKey(1, true);
            }
        }

        /// <summary>
        /// Finds a sales representative by number; any failing status throws with the number in the
        /// message, so an unknown salesman stops the save.
        /// </summary>
        private int getSalesRepCP(int salesmanNumber)
        {
            LOG.Debug("getSalesRepCP(" + salesmanNumber + ")");
            SalesRepClass rep = new SalesRepClass();
            rep.PKey_SRNumber = salesmanNumber;
            int error = rep.FindKey(1, true);
            if (error != AcombaStatus.SUCCESS)
            {
                LOG.Error("Error = " + error + " description = " + Global.acomba.GetErrorMessage(error));
                throw new Exception("Vendeur #" + salesmanNumber + " non trouvé");
            }
            LOG.Debug("cp = " + rep.CardPos);
            return rep.Key_SRCardPos;
        }

        /// <summary>
        /// Retries SaveTransaction once after an expired subscription: it starts the executable
        /// from Global.GetExecutablePath with GETLICENCEAUTO SILENT NOSPLASH, waits 15 seconds
        /// while still holding the lock, logs out and in again, and calls itself with retryCount 1.
        /// A second expiry is rethrown, and other exceptions pass through unchanged.
        /// </summary>
        private String SaveTransactionWithRetry(Transaction transaction, InvoicingType type, int retryCount)
        {
            try
            {
                return SaveTransaction(transaction, type);
            }
            catch (exceptions.AcombaExpiredSubscriptionException e){
                if (retryCount == 0)
                {
                    retryCount++;
                    LOG.Info(String.Format("{0} - Calling Acomba GETLICENCEAUTO - retrying operation in 15 seconds", e.GetType().Name));
                    Process.Start(Global.GetExecutablePath(), "GETLICENCEAUTO SILENT NOSPLASH");
                    Thread.Sleep((int) TimeSpan.FromSeconds(15).TotalMilliseconds);
                    Global.Logout();
                    Global.Login();
                    return SaveTransactionWithRetry(transaction, type, retryCount);
                }
                // throw without an operand keeps the original stack trace of the second expiry.
                throw;
            }
        }
    }
}
