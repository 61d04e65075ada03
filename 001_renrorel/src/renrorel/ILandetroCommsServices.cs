/*
 * Declares navigation over services and their properties, with bool-returning move methods and
 * string get and set pairs keyed by an attribute or property name.
 */
namespace renrorel
{
    public interface ILandetroCommsServices
    {
        //
        // services movements
        //
        bool MoveFirstService();
        bool MoveNextService();

        bool MoveToServiceByName(string serviceName);
        void SetServiceAttribute(string attribute, string val);
        string GetServiceAttribute(string attribute);

        //
        // service property movements
        //
        bool MoveFirstProperty(string serviceName);
        bool MoveNextProperty();

        /// <summary>
        /// A property can be located by name or by id, and both methods also take the service name.
        /// </summary>
        bool MoveToPropertyByName(string serviceName, string propertyName);
        bool MoveToPropertyById(string serviceName, string propertyId);
        void SetPropertyAttribute(string attribute, string val);
        string GetPropertyAttribute(string attribute);
        void SetPropProperty(string property, string val);
        string GetPropProperty(string property);
    }
}
