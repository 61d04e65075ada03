/*
 * Declares navigation over templates, with bool-returning move methods and string get and set
 * pairs for template attributes and properties, where the setters take no template name.
 */
namespace renrorel
{
    public interface ILandetroCommsTemplates
    {
        //
        // template movements
        //
        bool MoveFirstTemplate();
        bool MoveNextTemplate();

        //
        // template attributes
        //
        bool MoveToTemplateByName(string templateName);
        void SetTemplateAttribute(string attribute, string val);
        string GetTemplateAttribute(string attribute);

        //
        // template properties
        //
        void SetTemplateProperty(string property, string val);
        string GetTemplateProperty(string property);
    }
}
