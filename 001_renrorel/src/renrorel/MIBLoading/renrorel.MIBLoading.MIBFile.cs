/*
 * Reads one MIB text file and turns it into a module name, a map of imported symbols, a list of
 * named definitions and a list of trap types, then later attaches those definitions to an OID
 * tree. The constructor runs InitialParsing, a fixed chain of string-to-string passes; each pass
 * either reshapes the text or cuts out the pieces it recognises, stores them in the private lists,
 * and hands the rest to the next pass. FinalParsing must be called afterwards with the root of the
 * OID tree. It repeatedly resolves stored definitions whose parent names already exist in that
 * tree, then merges the trap types into the stored collection through SnmpInfoMgr. Most passes
 * catch their own exceptions, log them and append an error to the import status, returning empty
 * text so the later passes run on nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using renrorel.SnmpInfo;
namespace renrorel.MIBLoading
{
    class MIBFile
    {
        #region methods
        /// <summary>
        /// All text parsing happens inside the constructor. FileName, DefinitionsName and
        /// ImportedDefs can be read as soon as it returns, even when parsing failed, because
        /// InitialParsing reports failures into status instead of throwing them.
        /// </summary>
        public MIBFile(string fileName, MIBImportStatus status)
        {
            m_importedDefs = new Dictionary<string, List<string>>();
            m_fileName     = fileName;
            // Starts at 0 and changes only through the Importance setter.
            m_importance   = 0;
            m_definitions  = new List<MIBDefItem>();
            m_trapTypes    = new List<SnmpTrapType>();
            m_status       = status;
            InitialParsing();
        }

        /// <summary>
        /// The order of the passes matters: each one consumes or reshapes text that a later one
        /// depends on, so moving a call can leave definitions unrecognised or merge them into the
        /// wrong lines.
        /// </summary>
        private void InitialParsing()
        {
            try
            {
                LANDETROLog.LogInfo("Parsing file {0}", m_fileName);
                // On a read failure this is an empty string. The chain still runs on it, and
                // ExtractDefinitionsName then finds no BEGIN and records a parse error of its own.
                string tempContent = LoadText(m_fileName);
                tempContent = FixEndOfLines(tempContent);
                // Comments are stripped up to the next '\n' character, so line breaks must already
                // be in their final form here.
                tempContent = StripComments(tempContent);
                tempContent = RemoveTabs(tempContent);
                tempContent = TrimText(tempContent);
                // Cuts off the header up to BEGIN and the trailing END, so the remaining body
                // starts with IMPORTS or EXPORTS as ExtractImportsAndExports expects.
                tempContent = ExtractDefinitionsName(tempContent);
                tempContent = ExtractImportsAndExports(tempContent);
                // Must run before StripDescriptions, because it reads the quoted description lines
                // that follow each TRAP-TYPE.
                tempContent = ExtractTrapTypes(tempContent);
                // Removing quoted DESCRIPTION text before the definition passes keeps keywords
                // inside the prose from being taken for real definitions.
                tempContent = StripDescriptions(tempContent);
                tempContent = ExtractDefinitions("MODULE-IDENTITY", tempContent);
                tempContent = StripTextualConventions(tempContent);
                // StripAttribs removes every SYNTAX line, and StripTextualConventions needs those
                // lines to find where a convention ends, so these two calls cannot swap.
                tempContent = StripAttribs(tempContent);
                // Joins each "::=" continuation onto the line before it, so the following passes
                // see a name and its "::=" value on one line.
                tempContent = FixLines(tempContent);
                tempContent = ExtractObjectIdentifiers(tempContent);
                // Any OBJECT IDENTIFIER definition whose text does not contain the exact "OBJECT
                // IDENTIFIER ::=" sequence reaches the general extractor here.
                tempContent = ExtractDefinitions("OBJECT IDENTIFIER", tempContent);
                tempContent = ExtractSequences(tempContent);
                tempContent = ExtractDefinitions("OBJECT-IDENTITY", tempContent);
                tempContent = ExtractDefinitions("MODULE-COMPLIANCE", tempContent);
                tempContent = ExtractDefinitions("OBJECT-TYPE", tempContent);
                tempContent = ExtractDefinitions("OBJECT-GROUP", tempContent);
                tempContent = ExtractDefinitions("NOTIFICATION-TYPE", tempContent);
                tempContent = ExtractDefinitions("NOTIFICATION-GROUP", tempContent);
                // Leftover text only produces a warning; no import error is recorded for it.
                if (tempContent.Length > 0) LANDETROLog.LogWarning("Remaining content is not empty, possible error during parsing!");
                LANDETROLog.LogInfo("File parsing completed - {0} definition extracted.", m_definitions.Count);
            }
            catch (Exception e)
            {
                // Also catches exceptions from ExtractTrapTypes, which has no handler of its own,
                // for example when Int32.Parse meets a trap value that is not a number.
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
        }

        /// <summary>
        /// Reads the whole file at once. On any I/O failure it logs the exception, records
        /// errCannotOpenFile together with the exception message, and returns an empty string.
        /// </summary>
        private string LoadText(string fileName)
        {
            string retString = "";
            LANDETROLog.LogInfo("Loading file ...");
            try
            {
                retString = System.IO.File.ReadAllText(fileName);
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errCannotOpenFile, fileName, e.Message));
            }
            return retString;
        }

        /// <summary>
        /// Rewrites the line-end sequences in stages: single markers are first turned into one
        /// form, runs of that form are collapsed, and the result is expanded again.
        /// </summary>
        private string FixEndOfLines(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Fixing end of lines ...");
            try
            {
                retString = tempContent;
                retString = retString.Replace("\0x0D\0x0A", "\0x0A");
                retString = retString.Replace("\0x0D", "\0x0A");
                int k;
                // One Replace pass over three adjacent copies of the pair leaves two, so the
                // replacement repeats until a pass no longer shortens the string.
                do
                {
                    k = retString.Length;
                    retString = retString.Replace("\0x0A\0x0A", "\0x0A");
                } while (k > retString.Length);
                retString = retString.Replace("\0x0A", "\0x0D\0x0A");
            }
            catch (Exception e)
            {
                retString ="";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Trims every line, drops blank lines and rebuilds the text with '\n' between lines and no
        /// trailing newline. For example, "sysDescr" followed by the line "::= { system 1 }"
        /// becomes "sysDescr ::= { system 1 }".
        /// </summary>
        private string FixLines(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Fixing lines ...");
            try
            {
                List<string> lineParts = new List<string>();
                StringBuilder sb       = new StringBuilder();
                tempContent            = tempContent.Replace("BEGIN", "\nBEGIN");
                lineParts.AddRange(tempContent.Split('\n'));
                foreach (string str in lineParts)
                {
                    string tempStr = str.Trim();

                    if (tempStr.Length > 0)
                    {
                        if (sb.Length != 0)
                        {
                            // A line that begins with "::=" is appended to the previous line after
                            // a space instead of starting a new line, which keeps each name and
                            // its assignment together.
                            if (tempStr.StartsWith("::="))
                            {
                                sb.Append(" ");
                            }
                            else
                            {
                                sb.Append("\n");
                            }
                        }
                        sb.Append(tempStr.Trim());
                    }
                }
                retString = sb.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// A small state machine. State 0 copies characters, state 1 means one '-' has been seen,
        /// and state 2 skips everything up to the next '\n'. For example, "a-b" comes out
        /// unchanged, while "x -- note" followed by "y" on the next line becomes "x " followed by
        /// "y".
        /// </summary>
        private string StripComments(string tempContent)
        {
            string retString     = "";
            StringBuilder result = new StringBuilder();

            LANDETROLog.LogInfo("Stripping comments ...");
            try
            {
                int onComments = 0;
                for (int i = 0; i < tempContent.Length; i++)
                {
                    switch (onComments)
                    {
                        case 0: // default
                            if ('-' == tempContent[i])
                            {
                                onComments = 1; //comment start
                            }
                            else
                            {
                                result.Append(tempContent[i]);
                            }
                            break;

                        case 1: // first dash found
                            if ('-' == tempContent[i])
                            {
                                onComments = 2; // first and second dash found, stripping comments
                            }
                            else
                            {
                                onComments = 0;
                                // A single dash that is not followed by a second one is put back
                                // together with the current character, so names such as "if-mib"
                                // survive.
                                result.Append("-");
                                result.Append(tempContent[i]);
                            }
                            break;

                        case 2: // first and second dash found
                            if ('\n' == tempContent[i])
                            {
                                onComments = 0; // out of comments
                                // The newline that ends a comment is kept, so line-based passes
                                // still see the same line structure.
                                result.Append("\n");
                            }
                            break;
                    }
                }
                retString = result.ToString();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                retString = "";
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Turning tabs into spaces lets later passes split tokens on ' ' alone, as
        /// ExtractTrapTypes does.
        /// </summary>
        private string RemoveTabs(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Removing tabs ...");
            try
            {
                retString = tempContent.Replace('\t', ' ');
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Keeps only non-empty lines, each trimmed and followed by '\n'. The BEGIN keyword is
        /// pushed onto its own line before the split.
        /// </summary>
        private string TrimText(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Trimming text ...");
            try
            {
                List<string> lineParts     = new List<string>();
                StringBuilder sb           = new StringBuilder();
                tempContent                = tempContent.Replace("BEGIN", "\nBEGIN");
                lineParts.AddRange(tempContent.Split('\n'));
                foreach (string str in lineParts)
                {
                    string tempStr = str.Trim();

                    if (tempStr.Length > 0)
                    {
                        sb.Append(tempStr);
                        sb.Append("\n");
                    }
                }
                retString = sb.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Drops every line containing DESCRIPTION. If that line holds fewer than two quote
        /// characters, the quoted text continues, and the following lines are dropped until the
        /// running quote count is even. For example, DESCRIPTION "abc followed by def" has one
        /// quote on each line: the count reaches 2 and both lines are gone.
        /// </summary>
        private string StripDescriptions(string tempContent)
        {
            string retString     = "";
            StringBuilder result = new StringBuilder();

            LANDETROLog.LogInfo("Stripping descriptions ...");
            try
            {
                // description 0=default 1=inside a multi-line description
                int descStatus;
                // quotes count
                int quotesCount;
            
                List<string> lines  = new List<string>();
                lines.AddRange(tempContent.Split('\n'));
                descStatus          = 0;
                quotesCount         = 0;
                foreach (string str in lines)
                {
                    switch (descStatus)
                    {
                        case 0:
                            if (str.Contains("DESCRIPTION"))
                            {
                                // The number of quote characters on a line is the number of pieces
                                // from the split minus one.
                                quotesCount = str.Split('"').Length - 1;
                                if (quotesCount < 2) descStatus = 1;
                            }
                            else
                            {
                                result.Append(str);
                                result.Append("\n");
                            }
                            break;

                        case 1:
                            // The count is cumulative across continuation lines and is reset once
                            // it becomes even, ending the skipped block with the current line.
                            quotesCount += str.Split('"').Length - 1;
                            if ((quotesCount % 2) == 0)
                            {
                                quotesCount = 0;
                                descStatus = 0;
                            }
                            break;
                    }
                }
                retString = result.ToString();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                retString = "";
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Removes whole lines containing SYNTAX, ACCESS or STATUS anywhere as substrings, which
        /// also covers longer words such as MAX-ACCESS. Attribute lines therefore never reach
        /// ExtractDefinitions, which keeps only the text after "::=".
        /// </summary>
        private string StripAttribs(string tempContent)
        {
            string retString     = "";
            StringBuilder result = new StringBuilder();

            LANDETROLog.LogInfo("Stripping attributes ...");
            try
            {
                List<string> lines  = new List<string>();
                lines.AddRange(tempContent.Split('\n'));
                foreach (string str in lines)
                {
                    if (!str.Contains("SYNTAX") &&
                        !str.Contains("ACCESS") &&
                        !str.Contains("STATUS") )
                    {
                        result.Append(str);
                        result.Append("\n");
                    }
                }
                retString = result.ToString();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                retString = "";
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Splits the text at the first BEGIN and the last END. For "IF-MIB DEFINITIONS ::= BEGIN
        /// ... END", m_definitionsName becomes "IF-MIB" and the trimmed body between the two
        /// keywords is returned. If BEGIN is missing, IndexOf returns -1, Substring throws, and the
        /// catch returns an empty string.
        /// </summary>
        private string ExtractDefinitionsName(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Extracting definitons name ...");
            try
            {
                int i                  = 0;
                int endOfImportsIndex  = 0;
                string newTempContent  = "";
                i                      = tempContent.IndexOf("BEGIN");
                // LastIndexOf is used because the body itself may contain the letters END, for
                // example inside other words; only the final occurrence closes the module.
                endOfImportsIndex      = tempContent.LastIndexOf("END");
                newTempContent         = tempContent.Substring(0, i);
                i                      = i + "BEGIN".Length;
                retString              = tempContent.Substring(i, endOfImportsIndex - i).Trim();
                newTempContent         = newTempContent.Replace("DEFINITIONS", "");
                newTempContent         = newTempContent.Replace("::=", "");
                tempContent            = newTempContent.Trim();
                m_definitionsName      = tempContent;

            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }


        /// <summary>
        /// Walks the lines with a step state. Step 0 copies lines that are not part of a trap, step
        /// 1 reads the fields of a TRAP-TYPE, and step 2 collects a description that spans several
        /// lines. Recognised traps go into m_trapTypes and their lines are left out of the returned
        /// text.
        /// </summary>
        private string ExtractTrapTypes(string tempContent)
        {
            string[] parts             = tempContent.Split('\n');
            int step                   = 0;
            SnmpTrapType tempTrapType  = null;
            tempContent                = "";

            // 0 - searching for TRAP-TYPE
            // 1 - trap type start : search for enterprise, value and description
            // 2 - parsing description
            foreach (string str in parts)
            {
                switch (step)
                {
                    case 0:
                        // Lines that also contain MACRO are the macro definition of TRAP-TYPE
                        // itself, not a trap, so they are copied through as ordinary lines.
                        if (str.Contains("TRAP-TYPE") && !str.Contains("MACRO"))
                        {
                            String[] strParts    = str.Trim().Split(' ');
                            step = 1;
                            tempTrapType         = new SnmpTrapType();
                            // The trap name is the first space-separated word of the TRAP-TYPE
                            // line.
                            tempTrapType.Name    = strParts[0];
                        }
                        else
                        {
                            // The surviving lines are rejoined with Environment.NewLine, with no
                            // separator before the first line.
                            if (tempContent.Length > 0) tempContent += Environment.NewLine;
                            tempContent += str;
                        }
                        break;
                    case 1:
                        // Takes the second non-empty token as the enterprise name, skipping a lone
                        // "{". For "ENTERPRISE { acme }" the tokens are ENTERPRISE, "{", acme and
                        // "}": the counter reaches 1 after ENTERPRISE, "{" is skipped without
                        // advancing it, and TrapOid becomes "acme".
                        if (str.Contains("ENTERPRISE")) {
                            int i = 0;
                            String[] strParts = str.Trim().Split(' ');
                            foreach (string strPart in strParts)
                            {
                                if (strPart.Trim().Length > 0)
                                {
                                    if (i == 1)
                                    {
                                        if (strPart.Trim() != "{")
                                        {
                                            tempTrapType.TrapOid = strPart.Trim();
                                            break;
                                        }
                                    }
                                    else i++;
                                }
                            }
                        }
                        // The "::=" line ends the trap. The second non-empty token is parsed as
                        // the trap number, so "::= 6" gives Value 6, and the trap is then added to
                        // m_trapTypes.
                        if (str.Contains("::="))
                        {
                            int i = 0;
                            String[] strParts = str.Trim().Split(' ');
                            foreach (string strPart in strParts)
                            {
                                if (strPart.Trim().Length > 0)
                                {
                                    if (i == 1)
                                    {
                                        tempTrapType.Value = Int32.Parse(strPart.Trim());
                                        break;
                                    }
                                    else i++;
                                }
                            }
                            step = 0;
                            m_trapTypes.Add(tempTrapType);
                        }
                        // A description quoted on one line has both quotes removed. An unclosed
                        // one loses its opening quote and switches to step 2 for the following
                        // lines.
                        if (str.StartsWith("\""))
                        {
                            if (str.EndsWith("\""))
                            {
                                tempTrapType.Description += str.Substring(1, str.Length - 2);
                            }
                            else
                            {
                                tempTrapType.Description += str.Substring(1, str.Length - 1);
                                step = 2;
                            }
                        }
                        break;
                    // Continuation lines are added after a newline, and the line ending in a quote
                    // drops that quote and returns to step 1 to wait for "::=".
                    case 2:
                        if (str.EndsWith("\""))
                        {
                            tempTrapType.Description += Environment.NewLine + str.Substring(0, str.Length - 1);
                            step = 1;
                        }
                        else tempTrapType.Description += Environment.NewLine + str;
                        break;
                }
            }

            return tempContent;
        }


        /// <summary>
        /// Cuts an IMPORTS block and an EXPORTS block, each ending at the first ';', from the start
        /// of the body and fills m_importedDefs from the imports. IMPORTS is checked both before
        /// and after EXPORTS, so either order is accepted.
        /// </summary>
        private string ExtractImportsAndExports(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Extracting imports and exports ...");
            try
            {
                int     endOfImportIndex  = 0;
                string importString       = "";
                string exportString       = "";

                if (tempContent.StartsWith("IMPORTS"))
                {
                    endOfImportIndex  = tempContent.IndexOf(";");
                    importString      = tempContent.Substring(0, endOfImportIndex);
                    importString      = importString.Replace("IMPORTS", "").Trim();
                    tempContent       = tempContent.Substring(endOfImportIndex + 1);
                }
                if (tempContent.StartsWith("EXPORTS"))
                {
                    endOfImportIndex  = tempContent.IndexOf(";");
                    exportString      = tempContent.Substring(0, endOfImportIndex);
                    exportString      = exportString.Replace("EXPORTS", "").Trim();
                    tempContent       = tempContent.Substring(endOfImportIndex + 1);
                }
                if (tempContent.StartsWith("IMPORTS"))
                {
                    endOfImportIndex  = tempContent.IndexOf(";");
                    importString      = tempContent.Substring(0, endOfImportIndex);
                    importString      = importString.Replace("IMPORTS", "").Trim();
                    tempContent       = tempContent.Substring(endOfImportIndex + 1);
                }
                if (importString.Length > 0)
                {
                    // Lines are joined with spaces until the accumulated text contains FROM,
                    // giving one group per source module, since a symbol list may span several
                    // lines before its FROM clause.
                    string[] importStrings = importString.Split('\n');
                    List<string> imports  = new List<string>();
                    string tempStr         = "";
                    foreach(string str in importStrings)
                    {
                        tempStr += str + " ";
                        if (tempStr.Contains("FROM"))
                        {
                            imports.Add(tempStr);
                            tempStr = "";
                        }
                    }
                    List<string> tempDefs;
                    string defName;
                    foreach(string str in imports)
                    {
                        // Splits each group at " FROM ". For example, "ifIndex, ifDescr FROM
                        // IF-MIB" maps the key IF-MIB to the list ifIndex and ifDescr, each
                        // trimmed.
                        string[] tempParts = str.Replace(" FROM ", "\n").Split('\n');
                        defName           = tempParts[1].Trim();
                        tempDefs          = new List<string>();
                        tempDefs.AddRange(tempParts[0].Trim().Split(','));
                        for (int i = 0; i < tempDefs.Count; i++)
                        {
                            tempDefs[i]  = tempDefs[i].Trim();
                        }
                        // A second group naming the same source module replaces the earlier list
                        // instead of extending it.
                        m_importedDefs[defName] = tempDefs;
                    }
                }
                retString = tempContent.Trim();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        private string ExtractModuleIdentity(string tempContent)
        {
            string retString = "";
            LANDETROLog.LogInfo("Extracting module identity ...");
            try
            {
                string type             = "";
                string name             = "";
                string value            = "";
                int endOfModuleIdIndex  = 0;
                int startIndex          = 0;
                string moduleIdString   = "";

                if (tempContent.Contains("MODULE-IDENTITY"))
                {
                    endOfModuleIdIndex = tempContent.IndexOf("}") + 1;
                    moduleIdString     = tempContent.Substring(0, endOfModuleIdIndex);
                    retString          = tempContent.Substring(endOfModuleIdIndex).Trim();
                    startIndex         = moduleIdString.IndexOf("MODULE-IDENTITY");
                    name               = moduleIdString.Substring(0, startIndex).Trim();
                    type               = "MODULE-IDENTITY";
                    startIndex         = moduleIdString.IndexOf("::=");
                    startIndex         += "::=".Length;
                    value              = moduleIdString.Substring(startIndex).Trim();
                    m_definitions.Add(new MIBDefItem(name, type, value));
                }
                else
                {
                    retString = tempContent;
                }
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Removes each TEXTUAL-CONVENTION block. State 1 skips lines until a SYNTAX line. If that
        /// line contains '(' the block ends there; otherwise state 2 skips lines until one
        /// containing '}'. For example, a block whose SYNTAX line is "SYNTAX INTEGER {" continues
        /// to be skipped until the closing "}" line.
        /// </summary>
        private string StripTextualConventions(string tempContent)
        {
            string retString = "";
            StringBuilder result = new StringBuilder();
            LANDETROLog.LogInfo("Stripping textual conventions ...");
            try
            {
                List<string> lines = new List<string>();
                lines.AddRange(tempContent.Split('\n'));
                int onTextComventions = 0;
                retString = "";
                foreach (string str in lines)
                {
                    switch (onTextComventions)
                    {
                        case 0:
                            if (str.Contains("TEXTUAL-CONVENTION"))
                            {
                                onTextComventions = 1;
                            }
                            else
                            {
                                result.Append(str);
                                result.Append("\n");
                            }
                            break;
                        case 1:
                            if (str.Contains("SYNTAX"))
                            {
                                if (str.Contains("("))
                                {
                                    onTextComventions = 0;
                                }
                                else
                                {
                                    onTextComventions = 2;
                                }
                            }
                            break;
                        case 2:
                            if (str.Contains("}"))
                            {
                                onTextComventions = 0;
                            }
                            break;
                    }
                }
                retString = result.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Extracts definitions written as "name OBJECT IDENTIFIER ::= { ... }". For "internet
        /// OBJECT IDENTIFIER ::= { iso org(3) dod(6) 1 }" the name is "internet" and the value is
        /// "{ iso org(3) dod(6) 1 }". All other lines are returned.
        /// </summary>
        private string ExtractObjectIdentifiers(string tempContent)
        {
            string retString  = "";
            StringBuilder sb  = new StringBuilder();
            LANDETROLog.LogInfo("Extracting object identifiers ...");
            try
            {
                List<string> lines  = new List<string>();
                // Pulls an assignment or an opening "{ " that starts a line back onto the previous
                // line, so the name, the keyword and the value are found on one line.
                tempContent         = tempContent.Replace("\nOBJECT IDENTIFIER ::=", " OBJECT IDENTIFIER ::=");
                tempContent         = tempContent.Replace("\n{ ", " { ");
                lines.AddRange(tempContent.Split('\n'));
                int step            = 0;
                int index           = 0;
                string strType      = "OBJECT IDENTIFIER";
                string strName      = "";
                string strValue     = "";
                foreach (string str in lines)
                {  // step 0 : default, search for start
                    // step 1 : reading lines
                    switch (step)
                    {
                        case 0:
                            if (str.Contains("OBJECT IDENTIFIER ::="))
                            {
                                index     = str.IndexOf("OBJECT IDENTIFIER ::=");
                                strName   = str.Substring(0, index).Trim();
                                index     += "OBJECT IDENTIFIER ::=".Length;
                                strValue  = str.Substring(index).Trim();
                                // A value that already contains '}' is complete. Otherwise step 1
                                // appends the following lines, separated by spaces, until a '}'
                                // appears.
                                if (strValue.Contains("}"))
                                {
                                    m_definitions.Add(new MIBDefItem(strName, strType, strValue));
                                }
                                else
                                {
                                    step = 1;
                                }
                            }
                            else
                            {
                                sb.Append(str);
                                sb.Append("\n");
                            }
                            break;
                        case 1:
                            strValue = strValue + " " + str;
                            if (strValue.Contains("}"))
                            {
                                m_definitions.Add(new MIBDefItem(strName, strType, strValue));
                                step = 0;
                            }
                            break;
                    }
                }
                retString = sb.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Extracts "Name ::= SEQUENCE { ... }" types as SEQUENCE definitions. Everything after the
        /// keyword, up to and including the first line with '}', becomes the value. FinalParsing
        /// later turns the comma-separated entries into numbered children.
        /// </summary>
        private string ExtractSequences(string tempContent)
        {
            string retString  = "";
            StringBuilder sb  = new StringBuilder();
            try
            {
                // Moves a "::= SEQUENCE" that starts a line onto the type name's line, so the name
                // can be taken from the text before it.
                tempContent       = tempContent.Replace("\n::= SEQUENCE"," ::= SEQUENCE");
                List<string> strList  = new List<string>();
                strList.AddRange(tempContent.Split('\n'));
                int step              = 0;
                int index             = 0;
                string strName        = "";
                string strType        = "SEQUENCE";
                string strValue       = "";
                foreach (string str in strList)
                {   // step 0 : default, seatching for SEQUENCE
                    // step 1 : extracting 

                    switch (step)
                    {
                        case 0:
                            if (str.Contains("::= SEQUENCE"))
                            {
                                step       = 1;
                                index      = str.IndexOf("::= SEQUENCE");
                                strName    = str.Substring(0, index).Trim();
                                index      += "::= SEQUENCE".Length;
                                strValue   = str.Substring(index) + " ";
                            }
                            else
                            {
                                sb.Append(str);
                                sb.Append("\n");
                            }
                            break;
                        case 1:
                            // The sequence ends on the first line containing '}'. Earlier lines
                            // are added with a trailing space so their entries stay separated.
                            if (str.Contains("}"))
                            {
                                step       = 0;
                                strValue  += str;
                                m_definitions.Add(new MIBDefItem(strName, strType, strValue));
                            }
                            else
                            {
                                strValue = strValue + str + " ";
                            }
                            break;
                    }
                }
                retString = sb.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Extracts all definitions of one keyword type. The name is the text before the keyword;
        /// the value is the text after the next "::=", extended with following lines until a '}'
        /// appears. Lines between the keyword and "::=" are discarded, and empty lines outside
        /// definitions are dropped from the returned text.
        /// </summary>
        private string ExtractDefinitions(string defType, string tempContent)
        {
            string retString  = "";
            StringBuilder sb  = new StringBuilder();
            LANDETROLog.LogInfo("Extracting {0} defintions ...", defType);
            try
            {
                // A keyword that starts a line is joined onto the previous line, which holds the
                // definition's name.
                tempContent       = tempContent.Replace("\n" + defType, " " + defType);
                List<string> strList  = new List<string>();
                strList.AddRange(tempContent.Split('\n'));
                int step              = 0;
                int index             = 0;
                string strName        = "";
                string strValue       = "";
                foreach (string str in strList)
                {  // step 0 : default, search for start and extract name
                    // step 1 : extract value
                    // step 2 : extract multi-line value
                    switch (step)
                    {
                        case 0:
                            // MACRO lines define the keyword itself rather than an instance of it,
                            // so they are left in the text.
                            if (str.Contains(defType) && !str.Contains("MACRO"))
                            {
                                step    = 1;
                                index   = str.IndexOf(defType);
                                strName = str.Substring(0, index).Trim();
                                if (str.Contains("::="))
                                {
                                    // When the name, the keyword and "::=" share a line, that same
                                    // line is processed by step 1 immediately instead of waiting
                                    // for the next line.
                                    goto case 1;
                                }
                            }
                            else
                            {
                                if (str.Trim().Length > 0)
                                {
                                    sb.Append(str);
                                    sb.Append("\n");
                                }
                            }
                            break;
                        case 1:
                            if (str.Contains("::="))
                            {
                                step     = 0;
                                index    = str.IndexOf("::=");
                                index    += "::=".Length;
                                strValue = str.Substring(index).Trim();
                                // For "ifIndex OBJECT-TYPE ::= { ifEntry 1 }" the value "{ ifEntry
                                // 1 }" is already closed and is stored with the name ifIndex. An
                                // unclosed value moves to step 2.
                                if (strValue.Contains("}"))
                                {
                                    m_definitions.Add(new MIBDefItem(strName, defType, strValue));
                                }
                                else
                                {
                                    step = 2;
                                }
                            }
                            break;
                        case 2:
                            strValue = strValue + " " + str;
                            if (strValue.Contains("}"))
                            {
                                m_definitions.Add(new MIBDefItem(strName, defType, strValue));
                                step = 0;
                            }
                            break;
                    }
                }
                retString = sb.ToString();
            }
            catch (Exception e)
            {
                retString = "";
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
            return retString;
        }

        /// <summary>
        /// Each outer pass tries every stored definition against the tree under rootOid. A
        /// definition is resolved, and removed from m_definitions, only when its parent name is
        /// already in the tree. A child added in one pass can therefore let others resolve in the
        /// next. Definitions that never resolve stay in m_definitions.
        /// </summary>
        public void FinalParsing(MIBImportStatus status, SnmpOid rootOid)
        {
            try
            {
                // parse OID children
                LANDETROLog.LogInfo("Parsing definitions.");
                bool parsedOid   = true;
                string strValue;
                string[] strArray;
                SnmpOid  searchedOid;
                int pos;
                // Stops when every definition is resolved or when a whole pass resolved none, so
                // the loop always terminates.
                while (m_definitions.Count > 0 && parsedOid != false)
                {
                    parsedOid = false;
                    for (int i = 0; i < m_definitions.Count; i++)
                    {
                        MIBDefItem defItem  = m_definitions[i];
                        switch (defItem.Type) {
                            // A SEQUENCE adds its entries as numbered children of the node named
                            // after the type. For "{ ifIndex INTEGER, ifDescr DisplayString }"
                            // under a node ifEntry, ifIndex becomes child "1" and ifDescr child
                            // "2".
                            case "SEQUENCE":
                                try
	                            {
                                    strValue     = defItem.Value;
                                    strValue     = strValue.Replace("{", "").Trim();
                                    strValue     = strValue.Replace("}", "").Trim();
                                    strArray     = strValue.Split(',');
                                    pos          = 1;
                                    searchedOid  = rootOid.LookupOidByName(defItem.Name);
                                    if (searchedOid != null)
                                    {
                                        foreach(string strPart in strArray)
                                        {
                                            // Entries are read until one contains OBJECT-TYPE. The
                                            // loop stops there, and that entry and any after it
                                            // are not numbered.
                                            if (strPart.Contains("OBJECT-TYPE")) break;
                                            string tempValue = strPart.Trim();
                                            // Only the first word of each entry is the child name.
                                            // An entry without a space makes IndexOf return -1,
                                            // Substring throws, and the catch below reports the
                                            // definition.
                                            tempValue        = tempValue.Substring(0, tempValue.IndexOf(" ")).Trim();
                                            if (defItem.Name.Length == 0)
                                            {
                                                LANDETROLog.LogWarning("Invalid oid detected, skipping ...");
                                            }
                                            else searchedOid.AddChild(pos.ToString(), tempValue);
                                            pos++;
                                        }
                                        parsedOid = true;
                                        m_definitions.RemoveAt(i);
                                    }
	                            }
	                            catch (Exception ex)
	                            {
                                    // Per-definition errors go to the status passed to this
                                    // method. The definition stays in the list and is tried again
                                    // in any later pass.
                                    status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
                                    LANDETROLog.LogError("Error parsing defintion {0} - {1} - {2} ...",defItem.Name,defItem.Type,defItem.Value);
                                    LANDETROLog.LogException(ex);
	                            }
                                break;
                            // Collapses the braces and repeated spaces of values like "{ iso
                            // org(3) dod(6) 1 }" into the tokens iso, org(3), dod(6) and 1. The
                            // first token names the parent to look up, the last token is the
                            // number of the new child, and the tokens in between are intermediate
                            // nodes.
                            default:
                                try
                                {
                                    strValue = defItem.Value;
                                    strValue = strValue.Replace("{", "").Trim();
                                    strValue = strValue.Replace("}", "").Trim();
                                    strArray = strValue.Split(' ');
                                    strValue = "";
                                    foreach (string str in strArray)
                                    {
                                        if (str.Trim().Length > 0)
                                        {
                                            if (strValue.Length > 0) strValue += " ";
                                            strValue += str;
                                        }
                                    }
                                    strArray = strValue.Split(' ');
                                    searchedOid = rootOid.LookupOidByName(strArray[0]);
                                    if (searchedOid != null)
                                    {
                                        if (strArray.Length > 2)
                                        {
                                            for (pos = 1; pos < strArray.Length - 1; pos++)
                                            {
                                                // A token such as "dod(6)" adds, or continues
                                                // through, child "6" named dod. A bare number adds a
                                                // child with an empty name. Each AddChild result
                                                // becomes the parent of the next token.
                                                if (strArray[pos].Contains("("))
                                                {
                                                    strValue = strArray[pos].Replace(")", "");
                                                    int findPos = strValue.IndexOf("(");
                                                    string str1 = strValue.Substring(findPos + 1);
                                                    string str2 = strValue.Substring(0, findPos);
                                                    searchedOid = searchedOid.AddChild(str1, str2);
                                                }
                                                else searchedOid = searchedOid.AddChild(strArray[pos], "");
                                            }
                                            // The final token becomes the child number under the
                                            // last intermediate node and takes the definition's
                                            // name. So internet ends up as child "1" of the node
                                            // reached through iso, org(3) and dod(6).
                                            if (strArray[strArray.Length - 1].Length == 0 ||
                                                defItem.Name.Length == 0)
                                            {
                                                LANDETROLog.LogWarning("Invalid oid detected, skipping ...");
                                            }
                                            else searchedOid.AddChild(strArray[strArray.Length - 1], defItem.Name);
                                        }
                                        else if(strArray[1].Length == 0 ||
                                                defItem.Name.Length == 0 )
                                        {
                                            LANDETROLog.LogWarning("Invalid oid detected, skipping ...");
                                        }
                                        else searchedOid.AddChild(strArray[strArray.Length - 1], defItem.Name);
                                        // Progress is recorded only when the parent lookup
                                        // succeeded, so definitions waiting on an unknown parent
                                        // keep the outer loop going only while others are still
                                        // resolving.
                                        parsedOid = true;
                                        m_definitions.RemoveAt(i);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
                                    LANDETROLog.LogError("Error parsing defintion {0} - {1} - {2} ...",defItem.Name,defItem.Type,defItem.Value);
                                    LANDETROLog.LogException(ex);
                                }
                                break;
                        }
                    }
                }
                LANDETROLog.LogInfo("Definition parsing completed, parsing trap types.");
                // parse trap types
                SnmpTrapTypes trapTypes = SnmpInfoMgr.LoadSnmpTrapTypes();
                // Runs after the definition loop, so the ENTERPRISE names read by ExtractTrapTypes
                // can be found among the nodes just added. Traps whose name is not in the tree are
                // skipped with a warning and are not saved.
                for (int i = 0; i < m_trapTypes.Count; i++)
                {
                    searchedOid = rootOid.LookupOidByName(m_trapTypes[i].TrapOid);
                    if (searchedOid == null)
                    {
                        LANDETROLog.LogWarning("Invalid oid detected, skipping ...");
                        continue;
                    }
                    // TrapOid is changed here from the enterprise name to a string derived from
                    // the numeric Oid of the node that was found.
                    m_trapTypes[i].TrapOid = "43" + searchedOid.Oid.Substring(3);
                    trapTypes.AddTrapType(m_trapTypes[i]);
                }
                // The stored trap-type collection is loaded once, this file's traps are added to
                // it, and the whole collection is saved again.
                SnmpInfoMgr.SaveSnmpTrapTypes(trapTypes);
                LANDETROLog.LogError("Trap type parsing complete.");
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Exception when parsing file {0}.", m_fileName);
                LANDETROLog.LogException(e);
                m_status.AppendError(new MIBImportError(MIBImpErrCode.errErrorParsingFile, m_fileName));
            }
        }


        #endregion

        #region properties
        public string FileName
        {
            get { return m_fileName; }
        }

        /// <summary>
        /// The module name taken from the header. It stays null when ExtractDefinitionsName fails
        /// before assigning it.
        /// </summary>
        public string DefinitionsName
        {
            get { return m_definitionsName; }
        }

        public int Importance
        {
            get { return m_importance; }
            set { m_importance = value; }
        }

        /// <summary>
        /// Maps each source module named after FROM to the symbols imported from it. The dictionary
        /// is empty when the file has no IMPORTS block.
        /// </summary>
        public  Dictionary<string, List<string>> ImportedDefs
        {
            get { return m_importedDefs; }
        }
        #endregion

        #region private variables
        private Dictionary<string, List<string>>  m_importedDefs;     //temp definitions keyed with the imported file name
        private string                 m_fileName;
        private string                 m_definitionsName;
        private int                    m_importance;                  // hint on position when sorting
        /// <summary>
        /// Filled by the extraction passes and drained by FinalParsing as each definition is
        /// attached to the tree.
        /// </summary>
        private List<MIBDefItem>       m_definitions;                 // extracted definitions
        /// <summary>
        /// Filled by ExtractTrapTypes; each item's TrapOid holds an enterprise name until
        /// FinalParsing replaces it with a numeric form.
        /// </summary>
        private List<SnmpTrapType>     m_trapTypes;
        /// <summary>
        /// The status given to the constructor. It receives the errors of every parsing pass and of
        /// the outer catch in FinalParsing.
        /// </summary>
        private MIBImportStatus        m_status;
        #endregion
    }
}
