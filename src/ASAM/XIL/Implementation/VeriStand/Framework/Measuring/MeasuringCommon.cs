/*
 * Holds string constants for measurement storage and MDF descriptions, and validates an XML header
 * comment against four XSD schemas kept as string resources. Each schema is read from its string
 * into one XmlSchemaSet. The comment is then parsed into an XmlDocument carrying that set, and any
 * parse or validation failure is rethrown as a measuring-fail VeriStandException with the original
 * message.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using NationalInstruments.VeriStand;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
    public static class MeasuringCommon
    {
        public const string Mdf4FileType = "MDF4";
        public const string MemoryStorage = "MEMORY";

        public const string MdfVersion40 = "4.0";

        public const string IsAbsoluteDescription = "ISABSOLUTE=";
        public const string AngleDescription = "ANGLE-EXP=";

        public static void ValidateWithSchemaFiles(string headerComment)
        {
            var schemas = new XmlSchemaSet();
            var listOfSchemaFiles = new List<string>();
            listOfSchemaFiles.Add(Resources.mdf_base);
            listOfSchemaFiles.Add(Resources.hd_comment);
            listOfSchemaFiles.Add(Resources.harmonizedObjects);
            listOfSchemaFiles.Add(Resources.xml);
            foreach (string schema in listOfSchemaFiles)
            {
                using (var txtreader = new StringReader(schema))
                {
                    // A null namespace lets each schema's own target namespace be used.
                    schemas.Add(null, XmlReader.Create(txtreader));
                }
            }
            var doc = new XmlDocument();
            doc.Schemas.Add(schemas);
            try
            {
                doc.LoadXml(headerComment);
                // With no event handler, the first validation error throws, so it reaches the
                // catch below.
                doc.Validate(null);
            }
            catch (Exception ex)
            {
                throw new VeriStandException(ErrorCode.XIL_API_MeasuringFail, ex.Message);
            }
        }
    }
}
