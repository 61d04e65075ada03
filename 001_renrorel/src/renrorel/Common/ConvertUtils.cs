using System;
using System.IO;
using System.Xml.Serialization;

namespace renrorel.Common
{
    public static class ConvertUtils
    {
        /// <summary>
        /// Serializa un objeto a su formato equivalente XML.
        /// </summary>
        /// <param name="obj">Objeto a serializar.</param>
        /// <returns>Cadena con la representación XML del objeto proporcionado, si no se
        /// ha proporcionado un tipo o la conversión falla, se devuelve
        /// cadena vacía.</returns>
        public static string ObjectToXml<T>(T obj)
        {
            if (obj != null)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    StringWriter textWriter = new StringWriter();
                    xmlSerializer.Serialize(textWriter, obj);
                    return textWriter.GetStringBuilder().ToString();
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// Deserializa una cadena de texto en formato XML e instancia un objeto del 
        /// tipo proporcionado en el formato T, si la conversión falla, se devuelve null.
        /// </summary>
        /// <typeparam name="T">Tipo de dato del objeto a retornar</typeparam>
        /// <param name="xml">Cadena con el XML a convertir, si este parámetro es
        /// nulo o vacío, se devuelve null.</param>
        /// <returns>Instancia del tipo proporcionado. En caso que el parámetro se obtenga
        /// a partir de un tipo proporcionado de forma genérica</returns>
        public static T ObjectFromXml<T>(string xml)
        {
            // Si string es nulo o vacío, no se puede indicar tipo base
            if (String.IsNullOrEmpty(xml)) return default(T);

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringReader stringReader = new StringReader(xml);
                return (T)xmlSerializer.Deserialize(stringReader);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}",ex.Message);
                return default(T);
            }
        }
    }
}
