/*
 * Reads a comma-separated batch file of pole inputs and turns each data row into an Entities.Input
 * whose lookup fields are resolved against the database. ParseFileData checks the two heading
 * lines and then walks the data rows. Each row is either a standard row, handled by
 * ProcessStandardLineEntry through a chain of Get* methods where each step runs only if the
 * earlier ones succeeded, or a continuation row that adds one more user soil layer to the last
 * input that turned user soils on. A row that fails is still kept: ProcessParseError replaces its
 * PoleName with an error message and sets ImportError. Results are left in ParsedInputs and
 * ProjectName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENRERA.DataContexts;
using System.IO;
using FENRERA.Entities.Validation;
using Microsoft.VisualBasic.FileIO;
using System.Linq.Expressions;

namespace FENRERA.Utilities
{
    /// <summary>
    /// Holds one file's characters and the database context passed in. Call ParseFileData before
    /// reading ParsedInputs or ProjectName.
    /// </summary>
    public class BatchImportParserV2
    {
        /// <summary>
        /// The first line must begin with these two cells, in this order and ignoring case, or the
        /// file is not treated as V2.
        /// </summary>
        const string HEADER_COL1 = "FENRERA Pole Fields";
        const string HEADER_COL2 = "V2";
        /// <summary>
        /// Only columns 0 and 18 of the heading line are checked against these titles. The other
        /// heading cells may hold any text.
        /// </summary>
        const string TITLE_COL00 = "Project";
        const string TITLE_COL18 = "Northing";

        /// <summary>
        /// The file must have more than this many characters, so a file of 100 characters or fewer
        /// is rejected before any splitting.
        /// </summary>
        const int MIN_FILE_SIZE = 100;

        /// <summary>
        /// The heading line and each data row need at least this many fields. Extra trailing fields
        /// are ignored.
        /// </summary>
        const int NUM_COLUMNS = 22;     //11-Nov-19; V2 (v2.0 of spec doc - requires user soil columns)

        /// <summary>
        /// Zero-based field positions within a row. ProcessParseError switches on the same values
        /// to name the field in its message.
        /// </summary>
        const int COLUMN_INDEX_PROJECT = 0;
        const int COLUMN_INDEX_NAME = 1;
        const int COLUMN_INDEX_POLE_TYPE = 2;
        const int COLUMN_INDEX_MIN_POLE_SIZE = 3;
        const int COLUMN_INDEX_MIN_GL_TO_TOP = 4;
        const int COLUMN_INDEX_WATER_TABLE_DEPTH = 5;
        const int COLUMN_INDEX_GROUND_SLOPE = 6;
        const int COLUMN_INDEX_BACKFILL_TYPE = 7;
        const int COLUMN_INDEX_SECURITY_LEVEL = 8;
        const int COLUMN_INDEX_CHECK_ULTIMATE = 9;
        const int COLUMN_INDEX_SOIL_CODE = 10;
        const int COLUMN_INDEX_SOIL_OCCURRENCE = 11;
        const int COLUMN_INDEX_USE_USER_SOIL = 12;
        const int COLUMN_INDEX_LAYER_NUM = 13;
        const int COLUMN_INDEX_THICKNESS = 14;
        const int COLUMN_INDEX_SOIL_TYPE = 15;
        const int COLUMN_INDEX_SOIL_STRENGTH = 16;
        const int COLUMN_INDEX_EASTING = 17;
        const int COLUMN_INDEX_NORTHING = 18;
        const int COLUMN_INDEX_REQUIRED_POLE = 19;   //NOT IMPLEMENTED AT PRESENT; added 11-Nov-19
        const int COLUMN_INDEX_EMBEDMENT_DEPTH = 20; //NOT IMPLEMENTED AT PRESENT; added 11-Nov-19
        const int COLUMN_INDEX_MIN_AUGER_SIZE = 21;  //NOT IMPLEMENTED AT PRESENT; added 11-Nov-19

        /// <summary>
        /// Raw file contents, joined into one string only when ParseFileData runs.
        /// </summary>
        private char[] myFileData;
        /// <summary>
        /// Database context behind every lookup: pole types, poles, criticalities, backfill types,
        /// soil data, soil types and soil strengths.
        /// </summary>
        private FENRERA_DB myFENRERA_DB;

        /// <summary>
        /// Set from the project column of each row that creates a new input, so it ends up holding
        /// the value from the last such row.
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// Replaced by a new list only after the heading lines pass. If they fail, it keeps its
        /// previous value, which is null on a new instance.
        /// </summary>
        public List<Entities.Input> ParsedInputs { get; set; }

        /// <summary>
        /// Only stores the data and context. No parsing happens until ParseFileData is called.
        /// </summary>
        public BatchImportParserV2(char[] fileData, FENRERA_DB db)
        {
            myFileData = fileData;
            myFENRERA_DB = db;
            ProjectName = null;

        }

        /// <summary>
        /// parse lines of inputs 
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// the first line is the header info: `FENRERA Pole Fields` and `V2`
        /// the second line is the field heading line 
        /// </remarks>
        public bool ParseFileData()
        {
            // Becomes true as soon as both heading lines pass, even when every data row later
            // fails. Row failures show up as ImportError on the inputs, not in this result.
            bool bRetVal = false;

            if ((myFileData != null) && (myFileData.Length > MIN_FILE_SIZE))
            {
                // Splitting on both separators handles LF and CRLF endings. At a "\r\n" the "\n"
                // entry cannot match at the "\r", so "\r\n" wins and no stray "\r" is left.
                // RemoveEmptyEntries drops blank lines, so later indexes count only non-empty
                // lines.
                string str = new string(myFileData);

                //11-Nov-19; Updated to handle LF and CRLF

                string[] arrLines = str.Split(new string[]{"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries);

                if (arrLines.Length > 2)   //must be more than two lines (i.e. two headings lines + data)
                {
                    //first check to see if we have a valid V2 batch import file
                    bool isV2BatchImportFile = false;
                    // The heading lines are split on bare commas, without quote handling. Data
                    // rows are read with TextFieldParser, which does handle quotes.
                    string[] arrFields = arrLines[0].Split(',');
                    if ((arrFields.Length > 1) &&
                           (String.Compare(arrFields[0], HEADER_COL1, true) == 0) &&
                           (String.Compare(arrFields[1], HEADER_COL2, true) == 0))
                    {
                        arrFields = arrLines[1].Split(',');

                        // The length check comes first, so the two column lookups cannot run past
                        // the end of a short heading line.
                        if ((arrFields.Length >= NUM_COLUMNS) 
                            && (String.Compare(arrFields[COLUMN_INDEX_PROJECT], TITLE_COL00, true) == 0)
                            && (String.Compare(arrFields[COLUMN_INDEX_NORTHING], TITLE_COL18, true) == 0))
                        {
                            isV2BatchImportFile = true;
                        }
                    }

                    if (isV2BatchImportFile)
                    {
                        bRetVal = true;
                        // A new list is made for each valid call, so inputs from an earlier call
                        // are not kept.
                        ParsedInputs = new List<Entities.Input>();
                        // The last input whose UseUserSoil is true. Rows after it that leave the
                        // pole type column empty are treated as extra soil layers for it. Each
                        // standard row resets this to null, or to itself when it turns user soils
                        // on.
                        Entities.Input prevUserSoilsInput = null;

                        // Data starts at the third non-empty line, after the header line and the
                        // heading line.
                        for (int i = 2; i < arrLines.Length; i++)
                        {
                            bool isNewInput = false;
                            Entities.Input parsedInput = null;
                            // Each line is parsed on its own, so a quoted field cannot span lines.
                            // Quotes let a field contain commas.
                            TextFieldParser tfp = new TextFieldParser(new StringReader(arrLines[i]));
                            tfp.HasFieldsEnclosedInQuotes = true;
                            tfp.SetDelimiters(",");

                            string[] arrFields2 = tfp.ReadFields();
                            // A row with too few fields is still recorded, as an error input, in
                            // the else branch.
                            if (arrFields2.Length >= NUM_COLUMNS)
                            {
                                bool errorProcessed = false;
                                bool okContinue = false;
                                // A continuation row needs both an open user-soil input and an
                                // empty pole type. An empty pole type with no open input goes to
                                // the standard path and fails on the pole type lookup.
                                if ((prevUserSoilsInput != null) && (String.IsNullOrEmpty(arrFields2[COLUMN_INDEX_POLE_TYPE])))
                                {
                                    // The existing input is reused and isNewInput stays false, so
                                    // a continuation row never adds its own entry to ParsedInputs.
                                    parsedInput = prevUserSoilsInput;
                                    //if this is a user soil, just get the process and return
                                    okContinue = GetUserSoilLayer(parsedInput, arrFields2);
                                }
                                else   //standard line entry
                                {
                                   
                                    parsedInput = new Entities.Input();
                                    isNewInput = true;

                                    
                                    // May set prevUserSoilsInput to parsedInput, which opens it
                                    // for the continuation rows that follow.
                                    okContinue = ProcessStandardLineEntry(ref prevUserSoilsInput, parsedInput, arrFields2, ref errorProcessed);
                                }

                                // ProcessStandardLineEntry always reports its own failures and
                                // sets errorProcessed, so in practice this branch handles failed
                                // continuation rows.
                                if ((!okContinue) && (!errorProcessed))
                                {
                                    // Puts the parent input's name into the name column so the
                                    // message names that input. The error itself is then written
                                    // onto the parent input, which is already in ParsedInputs.
                                    if (prevUserSoilsInput != null)
                                        arrFields2[COLUMN_INDEX_NAME] = prevUserSoilsInput.PoleName;
                                    ProcessParseError(parsedInput, arrFields2, COLUMN_INDEX_USE_USER_SOIL);
                                }
                            }
                            else
                            {
                                //can't continue - not enough columns
                                parsedInput = new Entities.Input();
                                // With -1, ProcessParseError reports the row as having too few
                                // columns, whatever its contents.
                                isNewInput = true;
                                ProcessParseError(parsedInput, arrFields2, -1);
                            }

                            // Standard rows and short rows are added here, whether they parsed or
                            // failed. Continuation rows only change an input that was added
                            // earlier.
                            if (isNewInput)
                            {
                                ParsedInputs.Add(parsedInput);
                                ProjectName = arrFields2[COLUMN_INDEX_PROJECT];
                            }
                        }
                    }

                }
            }

            return bRetVal; 
        }

        /// <summary>
        /// Fills parsedInput from a standard row by running the lookups in column order. Each
        /// lookup runs only if everything before it succeeded, because GetPole needs PoleTypeID and
        /// GetSoilOccurrence needs SoilDataID. A failure is reported in the else branch of the next
        /// block with the failed step's column, for example a ground slope failure shows up under
        /// COLUMN_INDEX_GROUND_SLOPE. errorProcessed then stops any further reports. The first
        /// argument is set to parsedInput only when Use User Soil is true, and is null otherwise.
        /// </summary>
        private bool ProcessStandardLineEntry(ref Entities.Input inputWithUserSoil, Entities.Input parsedInput, string[] fields, ref bool errorProcessed)
        {
            bool bRetVal;

            string strCellVal = fields[COLUMN_INDEX_NAME];
            // The row name is stored first. ProcessParseError may later overwrite it with the
            // error message.
            parsedInput.PoleName = strCellVal;
            inputWithUserSoil = null;

            bRetVal = GetPoleType(parsedInput, fields);
            if (bRetVal)
            {
                bRetVal = GetPole(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;      //11-Nov-19; pole type not found, skip others
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_POLE_TYPE);
            }

            if (bRetVal)
            {
                bRetVal = GetMinGroundlineToTop(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;      //11-Nov-19; pole not found, skip others
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_MIN_POLE_SIZE);
            }

            if (bRetVal)
            {
                bRetVal = GetWaterTableDepth(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_MIN_GL_TO_TOP);
            }

            if (bRetVal)
            {
                bRetVal = GetGroundSlope(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_WATER_TABLE_DEPTH);
            }

            if (bRetVal)
            {
                bRetVal = GetBackfillType(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_GROUND_SLOPE);
            }

            if (bRetVal)
            {
                bRetVal = GetSecurityLevel(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_BACKFILL_TYPE);
            }

            if (bRetVal)
            {
                bRetVal = GetCheckUltimate(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_SECURITY_LEVEL);
            }

            if (bRetVal)
            {
                bRetVal = GetSoilCode(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_CHECK_ULTIMATE);
            }

            if (bRetVal)
            {
                bRetVal = GetSoilOccurrence(parsedInput, fields);
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_SOIL_CODE);
            }

            if (bRetVal)
            {
                bRetVal = GetUseUserSoil(parsedInput, fields);
                // GetUseUserSoil always returns true. When user soils are on, the result becomes
                // whether the row's own soil layer columns parsed, so a user-soil row must carry
                // its first layer.
                if (parsedInput.UseUserSoil)
                {
                    inputWithUserSoil = parsedInput;
                    bRetVal = GetUserSoilLayer(parsedInput, fields);
                }
                else
                    inputWithUserSoil = null;
            }
            else if (!errorProcessed)
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_SOIL_OCCURRENCE);
            }

            // Only a failed user soil layer reaches here, because every earlier failure has
            // already been reported. It is reported under the Use User Soil column, not under the
            // layer column that failed.
            if ((!bRetVal) && (!errorProcessed))
            {
                errorProcessed = true;
                ProcessParseError(parsedInput, fields, COLUMN_INDEX_USE_USER_SOIL);
            }

            //this get is just a passthrough - no checking
            GetMgaCoordinates(parsedInput, fields);

            return bRetVal;
        }

        /// <summary>
        /// Matches the pole type name ignoring case and takes the first match. An empty cell or no
        /// match returns false and leaves PoleTypeID unchanged.
        /// </summary>
        private bool GetPoleType(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;
            
            string strPoleTypeCellVal = fields[COLUMN_INDEX_POLE_TYPE];
            Entities.PoleType foundPoleType = null;
            if (!string.IsNullOrEmpty(strPoleTypeCellVal))
            {
                foundPoleType = myFENRERA_DB.PoleTypes.Where(p => string.Compare(p.Name, strPoleTypeCellVal, true) == 0).FirstOrDefault();
            }
            if (foundPoleType != null)
            {
                parsedInput.PoleTypeID = foundPoleType.Id;
                parsedInput.PoleType = foundPoleType;
                bRetVal = true;
            }

            return bRetVal;
        }
        /// <summary>
        /// Depends on GetPoleType having set PoleTypeID. Without it, no pole is looked up and the
        /// result is false.
        /// </summary>
        private bool GetPole(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            Entities.Pole foundPole = null;
            string strPoleCellVal = fields[COLUMN_INDEX_MIN_POLE_SIZE];
            if (!string.IsNullOrEmpty(strPoleCellVal))
            {
                if (parsedInput.PoleTypeID != null)
                {
                    // The database is filtered by pole type first. ToList then loads those poles,
                    // so the case-insensitive designation match runs in memory.
                    foundPole = myFENRERA_DB.Poles.Where(p => p.PoleTypeID == parsedInput.PoleTypeID).ToList().Where(p => String.Compare(p.Designation, strPoleCellVal, true) == 0).FirstOrDefault();
                }
            }
            if (foundPole != null)
            {
                parsedInput.PoleID = foundPole.Id;
                parsedInput.Pole = foundPole;
                bRetVal = true;
            }

            return bRetVal;
        }
        /// <summary>
        /// The cell is required. An empty value or one that Double.TryParse rejects, such as "abc",
        /// fails the row.
        /// </summary>
        private bool GetMinGroundlineToTop(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string strCellVal = fields[COLUMN_INDEX_MIN_GL_TO_TOP];
            double dMinGrndlnToTop;
            if ((!string.IsNullOrEmpty(strCellVal)) && (Double.TryParse(strCellVal, out dMinGrndlnToTop)))
            {
                parsedInput.MinDistanceGroundlineToTop = dMinGrndlnToTop;
                bRetVal = true;
            }

            return bRetVal;
        }
        /// <summary>
        /// Unlike most columns, this one is optional.
        /// </summary>
        private bool GetWaterTableDepth(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string strCellVal = fields[COLUMN_INDEX_WATER_TABLE_DEPTH];
            // An empty cell means there is no water table: it is stored as null and counts as
            // success. A non-empty value that does not parse fails.
            if (string.IsNullOrEmpty(strCellVal))
            {
                parsedInput.DepthToWaterTable = null;
                bRetVal = true;
            }
            else
            {
                double dWaterTableDepth;
                if ((Double.TryParse(strCellVal, out dWaterTableDepth)))
                {
                    parsedInput.DepthToWaterTable = dWaterTableDepth;
                    bRetVal = true;
                }
            }
            return bRetVal;
        }
        /// <summary>
        /// Required: an empty or non-numeric slope fails the row.
        /// </summary>
        private bool GetGroundSlope(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string strCellVal = fields[COLUMN_INDEX_GROUND_SLOPE];
            double dGroundSlope;
            if ((!string.IsNullOrEmpty(strCellVal)) && (Double.TryParse(strCellVal, out dGroundSlope)))
            {
                parsedInput.GroundSlope = dGroundSlope;
                bRetVal = true;
            }

            return bRetVal;
        }
        /// <summary>
        /// The security level cell is matched against Criticality names, ignoring case. The first
        /// match sets both the id and the navigation property.
        /// </summary>
        private bool GetSecurityLevel(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;
            Entities.Criticality foundCriticality = null;

            string securityLevelCellVal = fields[COLUMN_INDEX_SECURITY_LEVEL];
            if (!string.IsNullOrEmpty(securityLevelCellVal))
            {
                foundCriticality = myFENRERA_DB.Criticalitys.Where(c => string.Compare(c.Name, securityLevelCellVal, true) == 0).FirstOrDefault();
            }
            if (foundCriticality != null)
            {
                parsedInput.CriticalityID = foundCriticality.Id;
                parsedInput.Criticality = foundCriticality;
                bRetVal = true;
            }

            return bRetVal; ;
        }
        /// <summary>
        /// Never fails. Only "true", in any case, gives true. Anything else, including "yes", "1"
        /// or an empty cell, silently gives false.
        /// </summary>
        private bool GetCheckUltimate(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = true;        //default to no error
            parsedInput.CheckUltimate = false;

            string strCellVal = fields[COLUMN_INDEX_CHECK_ULTIMATE];
            if (!string.IsNullOrEmpty(strCellVal))
            {
                if (string.Compare(strCellVal, "true", true) == 0)
                {
                    parsedInput.CheckUltimate = true;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Same rule as GetCheckUltimate: it always returns true, and only "true", in any case,
        /// turns user soils on.
        /// </summary>
        private bool GetUseUserSoil(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = true;        //default to no error
            parsedInput.UseUserSoil = false;

            string strCellVal = fields[COLUMN_INDEX_USE_USER_SOIL];
            if (!string.IsNullOrEmpty(strCellVal))
            {
                if (string.Compare(strCellVal, "true", true) == 0)
                {
                    parsedInput.UseUserSoil = true;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// reads a user defined soil layer from the row and adds it to the input
        /// </summary>
        /// <param name="parsedInput"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        /// <remarks>
        /// field specification for batching is V2
        /// 1. a blank use user soil should be false and have no impact on use
        /// 2. all four columns for user soil layers must have valid values
        /// </remarks>
        private bool GetUserSoilLayer(Entities.Input parsedInput, string[] fields)
        {
            // The four layer columns are checked in order, and checking stops at the first one
            // that is empty or invalid. Either all four are valid and one layer is appended, or
            // the input is left unchanged.
            bool bRetVal = true;
            int iLayerNum = 0;
            double dLayerThickness = 0;
            int iSoilTypePrimaryCode = 0;
            int iSoilStrengthCode = 0;
            Entities.SoilTypePrimary soilTypePrimary = null;
            Entities.SoilStrength soilStrength = null;

            string strCellVal = fields[COLUMN_INDEX_LAYER_NUM];
            if (string.IsNullOrEmpty(strCellVal))
            {
                bRetVal = false;
            }
            else
            {
                if (!int.TryParse(strCellVal, out iLayerNum))
                {
                    bRetVal = false;
                }
            }

            if (bRetVal)
            {
                strCellVal = fields[COLUMN_INDEX_THICKNESS];
                if (string.IsNullOrEmpty(strCellVal))
                {
                    bRetVal = false;
                }
                else
                {
                    if (!Double.TryParse(strCellVal, out dLayerThickness))
                    {
                        bRetVal = false;
                    }
                }
            }

            if (bRetVal)
            {
                strCellVal = fields[COLUMN_INDEX_SOIL_TYPE];
                if (string.IsNullOrEmpty(strCellVal))
                {
                    bRetVal = false;
                }
                else
                {
                    if (int.TryParse(strCellVal, out iSoilTypePrimaryCode))
                    {
                        // Soil type and soil strength are looked up by primary key, so the cells
                        // must hold numeric ids that exist. For example "3" passes only if
                        // SoilTypePrimarys has a row with key 3.
                        soilTypePrimary = myFENRERA_DB.SoilTypePrimarys.Find(iSoilTypePrimaryCode);
                        if (soilTypePrimary == null)
                        {
                            bRetVal = false;
                        }
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }

            if (bRetVal)
            {
                strCellVal = fields[COLUMN_INDEX_SOIL_STRENGTH];
                if (string.IsNullOrEmpty(strCellVal))
                {
                    bRetVal = false;
                }
                else
                {
                    if (int.TryParse(strCellVal, out iSoilStrengthCode))
                    {
                        soilStrength = myFENRERA_DB.SoilStrengths.Find(iSoilStrengthCode);
                        if (soilStrength == null)
                        {
                            bRetVal = false;
                        }
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }

            // Layers are appended in row order. The layer number is stored as given, with no check
            // for gaps, order or duplicates.
            if (bRetVal)
            {
                Entities.UserSoilLayer userSoilLayer = new Entities.UserSoilLayer();
                userSoilLayer.LayerNum = iLayerNum;
                userSoilLayer.ThicknessM = dLayerThickness;
                userSoilLayer.SoilTypePrimaryID = iSoilTypePrimaryCode;
                userSoilLayer.SoilTypePrimary = soilTypePrimary;
                userSoilLayer.SoilStrengthCodeID = iSoilStrengthCode;
                userSoilLayer.SoilStrength = soilStrength;

                // The list is created on the first layer, so an input without user soils keeps a
                // null list.
                if (parsedInput.ListUserSoilLayers == null)
                    parsedInput.ListUserSoilLayers = new List<Entities.UserSoilLayer>();
                
                parsedInput.ListUserSoilLayers.Add(userSoilLayer);
            }

            return bRetVal;
        }

        /// <summary>
        /// get the backfill type from the database (Backfill Types)
        /// </summary>
        /// <param name="parsedInput"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        private bool GetBackfillType(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string backfillTypeCellVal = fields[COLUMN_INDEX_BACKFILL_TYPE];
            Entities.BackfillType foundBackfillType = null;
            if (!string.IsNullOrEmpty(backfillTypeCellVal))
            {
                // The first backfill type whose name matches, ignoring case, is used. An empty
                // cell or no match fails the row.
                foundBackfillType = myFENRERA_DB.BackfillTypes.Where(b => String.Compare(b.Name, backfillTypeCellVal, true) == 0).FirstOrDefault();
            }
            if (foundBackfillType != null)
            {
                parsedInput.BackfillTypeID = foundBackfillType.Id;
                parsedInput.BackfillType = foundBackfillType;
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// The soil code cell is matched against SoilData names, ignoring case. The SoilDataID it
        /// sets is what GetSoilOccurrence filters on next.
        /// </summary>
        private bool GetSoilCode(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string strSoilCodeCellVal = fields[COLUMN_INDEX_SOIL_CODE];
            Entities.SoilData foundSoilData = null;
            if (!string.IsNullOrEmpty(strSoilCodeCellVal))
            {
                foundSoilData = myFENRERA_DB.SoilDatas.Where(s => string.Compare(s.Name, strSoilCodeCellVal, true) == 0).FirstOrDefault();
            }
            if (foundSoilData != null)
            {
                parsedInput.SoilDataID = foundSoilData.Id;
                parsedInput.SoilData = foundSoilData;
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// The occurrence must be one linked to the chosen soil data through its
        /// SoilSymbolOccurrences, not just any occurrence in the database.
        /// </summary>
        private bool GetSoilOccurrence(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = false;

            string strSoilOccurrenceCellVal = fields[COLUMN_INDEX_SOIL_OCCURRENCE];
            Entities.SoilOccurrence foundSoilOccurrence = null;
            if (!string.IsNullOrEmpty(strSoilOccurrenceCellVal))
            {
                List<Entities.SoilOccurrence> soilOccurrences = new List<Entities.SoilOccurrence>();
                // SoilDataID is null unless GetSoilCode succeeded, and then the result is always
                // false.
                if (parsedInput.SoilDataID != null)
                {
                    // The linked occurrences are loaded for the one soil data row. The name is
                    // then compared in memory with ==, so unlike the other lookups this match is
                    // case-sensitive.
                    foundSoilOccurrence = myFENRERA_DB.SoilDatas
                        .Where(sd => sd.Id == parsedInput.SoilDataID.Value)
                        .SelectMany(r => r.SoilSymbolOccurrences.Select(sso => sso.SoilOccurrence))
                        .ToList().Where(s => s.Name == strSoilOccurrenceCellVal).FirstOrDefault();
                }
            }
            if (foundSoilOccurrence != null)
            {
                parsedInput.SoilOccurrenceID = foundSoilOccurrence.Id;
                parsedInput.SoilOccurrence = foundSoilOccurrence;
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// set the MGA easting and northing of the input; both must parse or the easting is cleared
        /// </summary>
        /// <returns></returns>
        private bool GetMgaCoordinates(Entities.Input parsedInput, string[] fields)
        {
            bool bRetVal = true;

            string strEastingCellVal = fields[COLUMN_INDEX_EASTING];
            string strNorthingCellVal = fields[COLUMN_INDEX_NORTHING];
            double dEasting;
            // Both cells must be non-empty and the easting must parse, or neither coordinate is
            // touched. This always returns true, so bad coordinates never fail a row.
            if ((!string.IsNullOrEmpty(strEastingCellVal)) && (!string.IsNullOrEmpty(strNorthingCellVal)) && (Double.TryParse(strEastingCellVal, out dEasting)))
            {
                parsedInput.Easting = dEasting;

                double dNorthing;
                if ((Double.TryParse(strNorthingCellVal, out dNorthing)))
                {
                    parsedInput.Northing = dNorthing;
                }
                else
                {
                    // If the easting parses but the northing does not, for example "512000" and
                    // "abc", the easting just set is cleared and Northing keeps its previous
                    // value.
                    parsedInput.Easting = null;
                }
            }


            return bRetVal;
        }

        /// <summary>
        /// Marks parsedInput as failed by overwriting PoleName with a message built from the row
        /// name, a display name for the column and the supplied value. For example, record "P1"
        /// with pole type "XYZ" becomes: Error parsing record "P1". Field = "Pole Type". Supplied
        /// value = "XYZ". Indexes that have no case, such as the layer columns, leave the field
        /// name and value empty.
        /// </summary>
        private void ProcessParseError(Entities.Input parsedInput, string[] fields, int columnIndex)
        {
            string strSuppliedVal = "";
            string strFieldName = "";
            switch (columnIndex)
            {
                // A short row may not contain the column asked for, so this case uses a fixed
                // message instead of reading from fields.
                case -1:
                    strFieldName = "N/A";
                    strSuppliedVal = "Insufficient columns to import record";
                    break;
                case COLUMN_INDEX_NAME:
                    strFieldName = "Input Name";
                    strSuppliedVal = fields[COLUMN_INDEX_NAME];
                    break;
                case COLUMN_INDEX_POLE_TYPE:
                    strFieldName = "Pole Type";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_MIN_POLE_SIZE:
                    strFieldName = "Min Pole Size";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_MIN_GL_TO_TOP:
                    strFieldName = "Min Groundline To Top";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_WATER_TABLE_DEPTH:
                    strFieldName = "Water Table Depth";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_GROUND_SLOPE:
                    strFieldName = "Ground Slope";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_SECURITY_LEVEL:
                    strFieldName = "Security Level";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_CHECK_ULTIMATE:
                    strFieldName = "Check Ultimate";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_BACKFILL_TYPE:
                    strFieldName = "Backfill Type";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_SOIL_CODE:
                    strFieldName = "Soil Code";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_SOIL_OCCURRENCE:
                    strFieldName = "Soil Occurrence";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_USE_USER_SOIL:
                    strFieldName = "User Soil";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_EASTING:
                    strFieldName = "Easting";
                    strSuppliedVal = fields[columnIndex];
                    break;
                case COLUMN_INDEX_NORTHING:
                    strFieldName = TITLE_COL18;
                    strSuppliedVal = fields[columnIndex];
                    break;
               
            }
            // The name is read only when the row is long enough to have it, so a one-field row
            // still gives a message with an empty name.
            string strRecordName = (fields.Length > COLUMN_INDEX_NAME) ? fields[COLUMN_INDEX_NAME] : "";
            string strError = "Error parsing record \"" + strRecordName + "\". Field = \"" + strFieldName +
                "\". Supplied value = \"" + strSuppliedVal + "\"";
            // The original name is lost here and survives only inside the message. Callers check
            // ImportError to tell failed inputs from parsed ones.
            parsedInput.PoleName = strError;
            parsedInput.ImportError = true;

        }

    }

}
