/*
 * Creates the whole relational schema in the main schema. Up builds twenty tables, each keyed by
 * an identity integer Id, with 22 foreign keys and an index on every foreign key column. Down
 * removes them again in reverse order. Input is the hub: it holds six required and three optional
 * references, while Output and UserSoilLayer hang off it. Every required (non-null) foreign key
 * cascades on delete, and every optional (nullable) one does not. The Designer half of this
 * partial class supplies the migration id and reads the model snapshot from the class's resources.
 */
namespace FENRERA.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration
    {
        /// <summary>
        /// Tables are not created in dependency order. Input comes second, before Criticality,
        /// GroundSlope, PoleType and most other tables its foreign keys name. SoilLayer likewise
        /// precedes SoilSymbolOccurrence and SoilStrength. Down does not rely on this order,
        /// because it drops every constraint before any table.
        /// </summary>
        public override void Up()
        {
            // Name is required and capped at 4000 characters, as on most tables here. SortOrder is
            // a plain integer with no index or uniqueness rule. Deleting a BackfillType row
            // cascades to every Input that uses it, and from there to those inputs' Output and
            // UserSoilLayer rows.
            CreateTable(
                "main.BackfillType",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        b = c.Int(nullable: false),
                        SortOrder = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The six non-null id columns (SoilDataID, ScenarioID, ProjectID, BackfillTypeID,
            // GroundSlopeID, CriticalityID) are cascading foreign keys, so deleting any of those
            // parent rows deletes the input. PoleTypeID, StandardConstructionID and
            // SoilOccurrenceID may be null and have no cascade. Each foreign key column gets its
            // own single-column index. WaterTableDepth is the only measure that may be null. The
            // text columns declared without maxLength, such as EnvironmentGroup_Name and
            // Horizontal1Name, have no length cap, unlike Name.
            CreateTable(
                "main.Input",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilDataID = c.Int(nullable: false),
                        PoleTypeID = c.Int(),
                        ScenarioID = c.Int(nullable: false),
                        StandardConstructionID = c.Int(),
                        ProjectID = c.Int(nullable: false),
                        BackfillTypeID = c.Int(nullable: false),
                        GroundSlopeID = c.Int(nullable: false),
                        CriticalityID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(),
                        Name = c.String(nullable: false, maxLength: 4000),
                        ApplyScenario = c.Boolean(nullable: false),
                        ApplyStandardConstruction = c.Boolean(nullable: false),
                        ApplyDordaRiaConstruction = c.Boolean(nullable: false),
                        ApplySoilData = c.Boolean(nullable: false),
                        ApplyCriticality = c.Boolean(nullable: false),
                        ApplyGroundCover = c.Boolean(nullable: false),
                        ApplyGroundSurface = c.Boolean(nullable: false),
                        Diameter = c.Double(nullable: false),
                        BackfillWidth = c.Double(nullable: false),
                        BackfillDepth = c.Double(nullable: false),
                        Depth = c.Double(nullable: false),
                        Encased = c.Double(nullable: false),
                        EncasementWidth = c.Double(nullable: false),
                        LoadDistance = c.Double(nullable: false),
                        PoleLoad = c.Double(nullable: false),
                        OpFactor = c.Double(nullable: false),
                        IntactCoverDepth = c.Double(nullable: false),
                        GroundCover = c.Double(nullable: false),
                        PhiT = c.Double(nullable: false),
                        WaterTableDepth = c.Double(),
                        TopOtherCables = c.Double(nullable: false),
                        Under33KV = c.Int(nullable: false),
                        PoleTopTransverseLoad = c.Double(nullable: false),
                        PoleTopRadialLoad = c.Double(nullable: false),
                        HoriBendingCap = c.Double(nullable: false),
                        VertBendingCap = c.Double(nullable: false),
                        Transverse90Load = c.Double(nullable: false),
                        Transverse90Cap = c.Double(nullable: false),
                        TimestampCreated = c.DateTime(nullable: false),
                        TimestampModified = c.DateTime(nullable: false),
                        UseUserSoil = c.Boolean(nullable: false),
                        EnvironmentGroup_Name = c.String(nullable: false),
                        SolidGroundEnabled = c.Boolean(nullable: false),
                        Horizontal1Name = c.String(nullable: false),
                        Horizontal1Enabled = c.Boolean(nullable: false),
                        Horizontal2Name = c.String(nullable: false),
                        Horizontal2Enabled = c.Boolean(nullable: false),
                        Vertical1Name = c.String(nullable: false),
                        Vertical1Enabled = c.Boolean(nullable: false),
                        Vertical2Name = c.String(nullable: false),
                        Vertical2Enabled = c.Boolean(nullable: false),
                        Transverse90Name = c.String(nullable: false),
                        Transverse90Enabled = c.Boolean(nullable: false),
                        UpliftName = c.String(nullable: false),
                        UpliftEnabled = c.Boolean(nullable: false),
                        WaterEnabled = c.Boolean(nullable: false),
                        EUC_Name = c.String(nullable: false),
                        EUC_Enabled = c.Boolean(nullable: false),
                        DordaRiaName = c.String(nullable: false),
                        DordaRiaEnabled = c.Boolean(nullable: false),
                        MCCsName = c.String(nullable: false),
                        MCCsEnabled = c.Boolean(nullable: false),
                        SolidGround_Name = c.String(nullable: false),
                        GroundSurface_Name = c.String(nullable: false),
                        SolidGround_Enabled = c.Boolean(nullable: false),
                        GroundSurface_Enabled = c.Boolean(nullable: false),
                        SoilType_Name = c.String(nullable: false),
                        Highlighter = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.BackfillType", t => t.BackfillTypeID, cascadeDelete: true)
                .ForeignKey("main.Criticality", t => t.CriticalityID, cascadeDelete: true)
                .ForeignKey("main.GroundSlope", t => t.GroundSlopeID, cascadeDelete: true)
                .ForeignKey("main.PoleType", t => t.PoleTypeID)
                .ForeignKey("main.Scenario", t => t.ScenarioID, cascadeDelete: true)
                .ForeignKey("main.SoilOccurrence", t => t.SoilOccurrenceID)
                .ForeignKey("main.SoilData", t => t.SoilDataID, cascadeDelete: true)
                .ForeignKey("main.StandardConstruction", t => t.StandardConstructionID)
                .ForeignKey("main.Project", t => t.ProjectID, cascadeDelete: true)
                .Index(t => t.SoilDataID)
                .Index(t => t.PoleTypeID)
                .Index(t => t.ScenarioID)
                .Index(t => t.StandardConstructionID)
                .Index(t => t.ProjectID)
                .Index(t => t.BackfillTypeID)
                .Index(t => t.GroundSlopeID)
                .Index(t => t.CriticalityID)
                .Index(t => t.SoilOccurrenceID);
            
            // Criticality rows are referenced only by Input.CriticalityID, a required cascading
            // key. Removing one therefore removes every input that uses it, along with their
            // outputs and user soil layers.
            CreateTable(
                "main.Criticality",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        HCC = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // GroundSlope's Name is capped at three characters rather than 4000.
            // Input.GroundSlopeID is required and cascades from this table.
            CreateTable(
                "main.GroundSlope",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 3),
                        Ap = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // PoleType is referenced two ways with different delete rules. Pole.PoleTypeID is
            // required and cascades, so deleting a pole type removes its poles. Input.PoleTypeID
            // is optional and has no cascade, so inputs are not deleted with it.
            CreateTable(
                "main.PoleType",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        PhiT_Check = c.Boolean(nullable: false),
                        PhiT_Override = c.Boolean(nullable: false),
                        PhiT_Value = c.Double(nullable: false),
                        A_Soil = c.Double(nullable: false),
                        A_Concrete = c.Double(nullable: false),
                        Asymmetric = c.Boolean(nullable: false),
                        Live_Line_Check = c.Boolean(nullable: false),
                        Standard = c.Boolean(nullable: false),
                        SortOrder = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Scenario holds only an id and a name; Input.ScenarioID is required and cascades from
            // it.
            CreateTable(
                "main.Scenario",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);
            
            // Deleting a SoilOccurrence cascades through SoilData: its SoilData rows go, then
            // their SoilSymbolOccurrence and SoilLayer rows, then the inputs using that soil data
            // together with their outputs and user soil layers. Input's own SoilOccurrenceID
            // reference is optional and does not cascade.
            CreateTable(
                "main.SoilOccurrence",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        DataType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each SoilData row belongs to exactly one SoilOccurrence through a required cascading
            // key. GetSoilLayers finds a SoilSymbolOccurrence by SoilDataID together with
            // SoilOccurrenceID.
            CreateTable(
                "main.SoilData",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        DataType = c.Int(nullable: false),
                        LastImportDate = c.DateTime(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.SoilOccurrence", t => t.SoilOccurrenceID, cascadeDelete: true)
                .Index(t => t.SoilOccurrenceID);
            
            // ThicknessCM is an integer. The loaders divide it by 100 and sum the results into
            // base depths, which are never stored because no BaseDepth column exists.
            // SoilStrengthID is optional with no cascade, so deleting a SoilStrength is not
            // propagated to the layers that point to it. Deleting the parent SoilSymbolOccurrence
            // does delete its layers. LayerNum carries no uniqueness rule; GetSoilLayers orders
            // layers with SoilLayer's comparer, not by a database order.
            CreateTable(
                "main.SoilLayer",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilSymbolOccurrenceID = c.Int(nullable: false),
                        SoilStrengthID = c.Int(),
                        LayerNum = c.Int(nullable: false),
                        ThicknessCM = c.Int(nullable: false),
                        Horizon = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.SoilSymbolOccurrence", t => t.SoilSymbolOccurrenceID, cascadeDelete: true)
                .ForeignKey("main.SoilStrength", t => t.SoilStrengthID)
                .Index(t => t.SoilSymbolOccurrenceID)
                .Index(t => t.SoilStrengthID);
            
            // SoilOccurrenceID is a plain required integer here, with no foreign key or index,
            // while SoilDataID is a cascading key. GetSoilLayers filters on the pair of ids and
            // takes the first match, since nothing makes the pair unique. SoilTypePrimaryID and
            // PhiT may be null.
            CreateTable(
                "main.SoilSymbolOccurrence",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilTypePrimaryID = c.Int(),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        SymbolNum = c.Int(nullable: false),
                        SortOrder = c.Int(nullable: false),
                        PhiT = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.SoilTypePrimary", t => t.SoilTypePrimaryID)
                .ForeignKey("main.SoilData", t => t.SoilDataID, cascadeDelete: true)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilDataID);
            
            // SoilTypePrimary is the parent of SoilStrength, Limit and UserSoilLayer, all through
            // required cascading keys. Deleting one therefore removes its strengths, limits and
            // user soil layers. SoilSymbolOccurrence refers to it optionally without cascade.
            CreateTable(
                "main.SoilTypePrimary",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        code = c.String(nullable: false, maxLength: 4000),
                        Highlighter = c.String(nullable: false, maxLength: 4000),
                        DataType = c.Int(nullable: false),
                        SortOrder = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each strength joins one SoilTypePrimary with one SoilStrengthCode. GetUserSoilLayers
            // finds a layer's strength by this pair and takes the first match, because the pair
            // carries no unique constraint. Both keys cascade, so removing either parent removes
            // the strength.
            CreateTable(
                "main.SoilStrength",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        SoilStrengthCodeID = c.Int(nullable: false),
                        code = c.String(nullable: false, maxLength: 4000),
                        shortName = c.String(nullable: false, maxLength: 4000),
                        longName = c.String(nullable: false, maxLength: 4000),
                        qu = c.Double(nullable: false),
                        lim_w = c.Int(nullable: false),
                        lim_x = c.Int(nullable: false),
                        lim_y = c.Int(nullable: false),
                        Eh = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.SoilStrengthCode", t => t.SoilStrengthCodeID, cascadeDelete: true)
                .ForeignKey("main.SoilTypePrimary", t => t.SoilTypePrimaryID, cascadeDelete: true)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilStrengthCodeID);
            
            // SoilStrengthCode is the second half of the id pair that both SoilStrength and
            // UserSoilLayer carry, and its deletion cascades to rows in both tables.
            CreateTable(
                "main.SoilStrengthCode",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        code = c.String(nullable: false, maxLength: 4000),
                        longName = c.String(nullable: false, maxLength: 4000),
                        SortOrder = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Output rows hang off Input through a required cascading InputID with a plain,
            // non-unique index. An input can therefore have any number of outputs, and all of them
            // go when the input is deleted. Ten result columns share their names with Limit's
            // columns. DebuggerRepresentation is the only nullable column and has no length cap.
            CreateTable(
                "main.Output",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        InputID = c.Int(nullable: false),
                        HorizontalSubgradeMod = c.Double(nullable: false),
                        LessThanOrGraterThan = c.Int(nullable: false),
                        Horizontal1 = c.Double(nullable: false),
                        Horizontal2 = c.Double(nullable: false),
                        Vertical1 = c.Double(nullable: false),
                        Vertical2 = c.Double(nullable: false),
                        Transverse90 = c.Double(nullable: false),
                        Uplift = c.Double(nullable: false),
                        WaterT = c.Double(nullable: false),
                        EUC = c.Double(nullable: false),
                        DordaRia = c.Double(nullable: false),
                        MCCs = c.Double(nullable: false),
                        SolidGround = c.Double(nullable: false),
                        GroundSurface = c.Double(nullable: false),
                        HorizontalResultant = c.Double(nullable: false),
                        VerticalResultant = c.Double(nullable: false),
                        Transverse90Resultant = c.Double(nullable: false),
                        EncasementFactor = c.Double(nullable: false),
                        DiameterFactor = c.Double(nullable: false),
                        LoadDistanceFactor = c.Double(nullable: false),
                        GroundCoverFactor = c.Double(nullable: false),
                        DepthOfEncasementFactor = c.Double(nullable: false),
                        BackfillWidthFactor = c.Double(nullable: false),
                        GroundSafetyMargin = c.Double(nullable: false),
                        DebuggerRepresentation = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.Input", t => t.InputID, cascadeDelete: true)
                .Index(t => t.InputID);
            
            // Every pole needs a PoleType and is deleted along with it. The checkbox flag and the
            // five Horizontal_Back_ extra-capacity columns are all required.
            CreateTable(
                "main.Pole",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        A_Pole = c.Double(nullable: false),
                        Add_HC_CheckBoxStatus = c.Boolean(nullable: false),
                        Horizontal_Back_Soft_Clay_Extra_Cap = c.Double(nullable: false),
                        Horizontal_Back_Medium_Clay_Extra_Cap = c.Double(nullable: false),
                        Horizontal_Back_Stiff_Clay_Extra_Cap = c.Double(nullable: false),
                        Horizontal_Back_Granular_Extra_Cap = c.Double(nullable: false),
                        Horizontal_Back_Non_Granular_Extra_Cap = c.Double(nullable: false),
                        PoleTypeID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.PoleType", t => t.PoleTypeID, cascadeDelete: true)
                .Index(t => t.PoleTypeID);
            
            // Project is the top of the Input tree. Deleting a project cascades to its inputs, and
            // from them to their Output and UserSoilLayer rows.
            CreateTable(
                "main.Project",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);
            
            // StandardConstruction has no Name column. Input refers to it through an optional key
            // without cascade, so deleting a construction does not remove inputs.
            CreateTable(
                "main.StandardConstruction",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        HorizSoilMod = c.Double(nullable: false),
                        PoleLoad = c.Double(nullable: false),
                        Diameter = c.Double(nullable: false),
                        BackfillDepth = c.Double(nullable: false),
                        BackfillBase = c.Double(nullable: false),
                        EncasementDepth = c.Double(nullable: false),
                        EncasementWidth = c.Double(nullable: false),
                        GroundCover = c.Double(nullable: false),
                        PhiT = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Limit rows belong to a SoilTypePrimary through a required cascading key. The key is
            // indexed but not unique, so a soil type may have several limit rows.
            CreateTable(
                "main.Limit",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        HorizontalResultant = c.Double(nullable: false),
                        VerticalResultant = c.Double(nullable: false),
                        Transverse90Resultant = c.Double(nullable: false),
                        Uplift = c.Double(nullable: false),
                        WaterT = c.Double(nullable: false),
                        EUC = c.Double(nullable: false),
                        DordaRia = c.Double(nullable: false),
                        MCCs = c.Double(nullable: false),
                        SolidGround = c.Double(nullable: false),
                        GroundSurface = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.SoilTypePrimary", t => t.SoilTypePrimaryID, cascadeDelete: true)
                .Index(t => t.SoilTypePrimaryID);
            
            // UnitTestBenchmark stands alone, with no foreign keys or indexes besides its primary
            // key. After the input and factor columns come 17 repeating groups of six columns, one
            // group per check from Horizontal1 through Transverse90Resultant. Each group holds a
            // required double, three required flags, a required Detail text and a LOG text that
            // may be null, with both texts capped at 4000. WaterDepth is the only nullable double.
            CreateTable(
                "main.UnitTestBenchmark",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        PoleName = c.String(nullable: false, maxLength: 4000),
                        CircuitNumber = c.Double(nullable: false),
                        StructureNumber = c.Double(nullable: false),
                        BackfillName = c.String(nullable: false, maxLength: 4000),
                        BackfillWidth = c.Double(nullable: false),
                        BackfillDepth = c.Double(nullable: false),
                        GroundCover = c.Double(nullable: false),
                        shortName = c.String(nullable: false, maxLength: 4000),
                        Style = c.String(nullable: false, maxLength: 4000),
                        Diameter = c.Double(nullable: false),
                        Encased = c.Double(nullable: false),
                        EncasementWidth = c.Double(nullable: false),
                        DepthOfEmbedment = c.Double(nullable: false),
                        Horizontal = c.Double(nullable: false),
                        Vertical = c.Double(nullable: false),
                        PoleLoad = c.Double(nullable: false),
                        LoadDistance = c.Double(nullable: false),
                        Transverse = c.Double(nullable: false),
                        _90DegreeLoad = c.Double(nullable: false),
                        OpFactor = c.Double(nullable: false),
                        IntactCover = c.Double(nullable: false),
                        phi_T = c.Double(nullable: false),
                        WaterDepth = c.Double(),
                        TopOtherCables = c.Double(nullable: false),
                        TransverseTop = c.Double(nullable: false),
                        RadialTop = c.Double(nullable: false),
                        HorizBending = c.Double(nullable: false),
                        VertBending = c.Double(nullable: false),
                        BackfillWidthFactor = c.Double(nullable: false),
                        BackfillBase = c.Double(nullable: false),
                        DiameterFactor = c.Double(nullable: false),
                        DepthOfEmbedFactor = c.Double(nullable: false),
                        EncasementWidthFactor = c.Double(nullable: false),
                        GroundCoverFactor = c.Double(nullable: false),
                        LoadDistanceFactor = c.Double(nullable: false),
                        Horizontal1_Console = c.Double(nullable: false),
                        Horizontal1_Console_Deficiency = c.Boolean(nullable: false),
                        Horizontal1_Console_Margin = c.Boolean(nullable: false),
                        Horizontal1_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Horizontal1_Detail = c.String(nullable: false, maxLength: 4000),
                        Horizontal1_LOG = c.String(maxLength: 4000),
                        Horizontal2_Console = c.Double(nullable: false),
                        Horizontal2_Console_Deficiency = c.Boolean(nullable: false),
                        Horizontal2_Console_Margin = c.Boolean(nullable: false),
                        Horizontal2_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Horizontal2_Detail = c.String(nullable: false, maxLength: 4000),
                        Horizontal2_LOG = c.String(maxLength: 4000),
                        Horizontal_Console = c.Double(nullable: false),
                        Horizontal_Console_Deficiency = c.Boolean(nullable: false),
                        Horizontal_Console_Margin = c.Boolean(nullable: false),
                        Horizontal_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Horizontal_Detail = c.String(nullable: false, maxLength: 4000),
                        Horizontal_LOG = c.String(maxLength: 4000),
                        Vertical1_Console = c.Double(nullable: false),
                        Vertical1_Console_Deficiency = c.Boolean(nullable: false),
                        Vertical1_Console_Margin = c.Boolean(nullable: false),
                        Vertical1_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Vertical1_Detail = c.String(nullable: false, maxLength: 4000),
                        Vertical1_LOG = c.String(maxLength: 4000),
                        Vertical2_Console = c.Double(nullable: false),
                        Vertical2_Console_Deficiency = c.Boolean(nullable: false),
                        Vertical2_Console_Margin = c.Boolean(nullable: false),
                        Vertical2_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Vertical2_Detail = c.String(nullable: false, maxLength: 4000),
                        Vertical2_LOG = c.String(maxLength: 4000),
                        Vertical_Console = c.Double(nullable: false),
                        Vertical_Console_Deficiency = c.Boolean(nullable: false),
                        Vertical_Console_Margin = c.Boolean(nullable: false),
                        Vertical_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Vertical_Detail = c.String(nullable: false, maxLength: 4000),
                        Vertical_LOG = c.String(maxLength: 4000),
                        Transverse_Console = c.Double(nullable: false),
                        Transverse_Console_Deficiency = c.Boolean(nullable: false),
                        Transverse_Console_Margin = c.Boolean(nullable: false),
                        Transverse_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Transverse_Detail = c.String(nullable: false, maxLength: 4000),
                        Transverse_LOG = c.String(maxLength: 4000),
                        Uplift_Console = c.Double(nullable: false),
                        Uplift_Console_Deficiency = c.Boolean(nullable: false),
                        Uplift_Console_Margin = c.Boolean(nullable: false),
                        Uplift_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Uplift_Detail = c.String(nullable: false, maxLength: 4000),
                        Uplift_LOG = c.String(maxLength: 4000),
                        Water_Table_Console = c.Double(nullable: false),
                        Water_Table_Console_Deficiency = c.Boolean(nullable: false),
                        Water_Table_Console_Margin = c.Boolean(nullable: false),
                        Water_Table_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Water_Table_Detail = c.String(nullable: false, maxLength: 4000),
                        Water_Table_LOG = c.String(maxLength: 4000),
                        EUC_Console = c.Double(nullable: false),
                        EUC_Console_Deficiency = c.Boolean(nullable: false),
                        EUC_Console_Margin = c.Boolean(nullable: false),
                        EUC_Console_Practical_Limitation = c.Boolean(nullable: false),
                        EUC_Detail = c.String(nullable: false, maxLength: 4000),
                        EUC_LOG = c.String(maxLength: 4000),
                        DordaRia_Console = c.Double(nullable: false),
                        DordaRia_Console_Deficiency = c.Boolean(nullable: false),
                        DordaRia_Console_Margin = c.Boolean(nullable: false),
                        DordaRia_Console_Practical_Limitation = c.Boolean(nullable: false),
                        DordaRia_Detail = c.String(nullable: false, maxLength: 4000),
                        DordaRia_LOG = c.String(maxLength: 4000),
                        MCCs_Console = c.Double(nullable: false),
                        MCCs_Console_Deficiency = c.Boolean(nullable: false),
                        MCCs_Console_Margin = c.Boolean(nullable: false),
                        MCCs_Console_Practical_Limitation = c.Boolean(nullable: false),
                        MCCs_Detail = c.String(nullable: false, maxLength: 4000),
                        MCCs_LOG = c.String(maxLength: 4000),
                        SolidGround_Console = c.Double(nullable: false),
                        SolidGround_Console_Deficiency = c.Boolean(nullable: false),
                        SolidGround_Console_Margin = c.Boolean(nullable: false),
                        SolidGround_Console_Practical_Limitation = c.Boolean(nullable: false),
                        SolidGround_Detail = c.String(nullable: false, maxLength: 4000),
                        SolidGround_LOG = c.String(maxLength: 4000),
                        GroundSurface_Console = c.Double(nullable: false),
                        GroundSurface_Console_Deficiency = c.Boolean(nullable: false),
                        GroundSurface_Console_Margin = c.Boolean(nullable: false),
                        GroundSurface_Console_Practical_Limitation = c.Boolean(nullable: false),
                        GroundSurface_Detail = c.String(nullable: false, maxLength: 4000),
                        GroundSurface_LOG = c.String(maxLength: 4000),
                        HorizResultant_Console = c.Double(nullable: false),
                        HorizResultant_Console_Deficiency = c.Boolean(nullable: false),
                        HorizResultant_Console_Margin = c.Boolean(nullable: false),
                        HorizResultant_Console_Practical_Limitation = c.Boolean(nullable: false),
                        HorizResultant_Detail = c.String(nullable: false, maxLength: 4000),
                        HorizResultant_LOG = c.String(maxLength: 4000),
                        VertResultant_Console = c.Double(nullable: false),
                        VertResultant_Console_Deficiency = c.Boolean(nullable: false),
                        VertResultant_Console_Margin = c.Boolean(nullable: false),
                        VertResultant_Console_Practical_Limitation = c.Boolean(nullable: false),
                        VertResultant_Detail = c.String(nullable: false, maxLength: 4000),
                        VertResultant_LOG = c.String(maxLength: 4000),
                        Transverse90Resultant_Console = c.Double(nullable: false),
                        Transverse90Resultant_Console_Deficiency = c.Boolean(nullable: false),
                        Transverse90Resultant_Console_Margin = c.Boolean(nullable: false),
                        Transverse90Resultant_Console_Practical_Limitation = c.Boolean(nullable: false),
                        Transverse90Resultant_Detail = c.String(nullable: false, maxLength: 4000),
                        Transverse90Resultant_LOG = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);
            
            // When an Input's UseUserSoil flag is set, GetSoilLayersForInput builds the soil
            // profile from these rows instead of SoilData. Thickness here is a double (ThicknessM)
            // and is converted to whole centimetres when loaded. SoilTypePrimaryID together with
            // SoilStrengthCodeID selects the SoilStrength. All three keys are required and
            // cascade, so deleting the input, the soil type or the strength code removes the
            // layer.
            CreateTable(
                "main.UserSoilLayer",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        InputID = c.Int(nullable: false),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        SoilStrengthCodeID = c.Int(nullable: false),
                        LayerNum = c.Int(nullable: false),
                        ThicknessM = c.Double(nullable: false),
                        UseTruck = c.Boolean(nullable: false),
                        UseSkid = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("main.Input", t => t.InputID, cascadeDelete: true)
                .ForeignKey("main.SoilStrengthCode", t => t.SoilStrengthCodeID, cascadeDelete: true)
                .ForeignKey("main.SoilTypePrimary", t => t.SoilTypePrimaryID, cascadeDelete: true)
                .Index(t => t.InputID)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilStrengthCodeID);
            
        }
        
        /// <summary>
        /// Down undoes Up completely and drops all data in these tables. It works in three passes,
        /// so no index or table is removed while a constraint still refers to it.
        /// </summary>
        public override void Down()
        {
            // The 22 DropForeignKey calls pair one-for-one with the ForeignKey calls in Up. Each
            // names the dependent table, its key column and the principal table. A foreign key
            // added to Up needs a matching call here.
            DropForeignKey("main.UserSoilLayer", "SoilTypePrimaryID", "main.SoilTypePrimary");
            DropForeignKey("main.UserSoilLayer", "SoilStrengthCodeID", "main.SoilStrengthCode");
            DropForeignKey("main.UserSoilLayer", "InputID", "main.Input");
            DropForeignKey("main.Pole", "PoleTypeID", "main.PoleType");
            // Input's nine foreign keys are spread through this pass rather than grouped. Within
            // the pass order plays no part, since no table is dropped until every constraint is
            // gone.
            DropForeignKey("main.Input", "ProjectID", "main.Project");
            DropForeignKey("main.Limit", "SoilTypePrimaryID", "main.SoilTypePrimary");
            DropForeignKey("main.Input", "StandardConstructionID", "main.StandardConstruction");
            DropForeignKey("main.SoilLayer", "SoilStrengthID", "main.SoilStrength");
            DropForeignKey("main.SoilStrength", "SoilTypePrimaryID", "main.SoilTypePrimary");
            DropForeignKey("main.SoilStrength", "SoilStrengthCodeID", "main.SoilStrengthCode");
            DropForeignKey("main.Output", "InputID", "main.Input");
            DropForeignKey("main.SoilLayer", "SoilSymbolOccurrenceID", "main.SoilSymbolOccurrence");
            DropForeignKey("main.SoilSymbolOccurrence", "SoilDataID", "main.SoilData");
            DropForeignKey("main.SoilSymbolOccurrence", "SoilTypePrimaryID", "main.SoilTypePrimary");
            DropForeignKey("main.Input", "SoilDataID", "main.SoilData");
            DropForeignKey("main.Input", "SoilOccurrenceID", "main.SoilOccurrence");
            DropForeignKey("main.SoilData", "SoilOccurrenceID", "main.SoilOccurrence");
            DropForeignKey("main.Input", "ScenarioID", "main.Scenario");
            DropForeignKey("main.Input", "PoleTypeID", "main.PoleType");
            DropForeignKey("main.Input", "GroundSlopeID", "main.GroundSlope");
            DropForeignKey("main.Input", "CriticalityID", "main.Criticality");
            DropForeignKey("main.Input", "BackfillTypeID", "main.BackfillType");
            // Index drops come second, one for each Index call in Up, 22 in all, each named by
            // table and column list. They run only after the foreign keys on the same columns are
            // gone.
            DropIndex("main.UserSoilLayer", new[] { "SoilStrengthCodeID" });
            DropIndex("main.UserSoilLayer", new[] { "SoilTypePrimaryID" });
            DropIndex("main.UserSoilLayer", new[] { "InputID" });
            DropIndex("main.Limit", new[] { "SoilTypePrimaryID" });
            DropIndex("main.Pole", new[] { "PoleTypeID" });
            DropIndex("main.Output", new[] { "InputID" });
            DropIndex("main.SoilStrength", new[] { "SoilStrengthCodeID" });
            DropIndex("main.SoilStrength", new[] { "SoilTypePrimaryID" });
            DropIndex("main.SoilSymbolOccurrence", new[] { "SoilDataID" });
            DropIndex("main.SoilSymbolOccurrence", new[] { "SoilTypePrimaryID" });
            DropIndex("main.SoilLayer", new[] { "SoilStrengthID" });
            DropIndex("main.SoilLayer", new[] { "SoilSymbolOccurrenceID" });
            DropIndex("main.SoilData", new[] { "SoilOccurrenceID" });
            DropIndex("main.Input", new[] { "SoilOccurrenceID" });
            DropIndex("main.Input", new[] { "CriticalityID" });
            DropIndex("main.Input", new[] { "GroundSlopeID" });
            DropIndex("main.Input", new[] { "BackfillTypeID" });
            DropIndex("main.Input", new[] { "ProjectID" });
            DropIndex("main.Input", new[] { "StandardConstructionID" });
            DropIndex("main.Input", new[] { "ScenarioID" });
            DropIndex("main.Input", new[] { "PoleTypeID" });
            DropIndex("main.Input", new[] { "SoilDataID" });
            // Tables are dropped last, in exact reverse of the order Up created them.
            // UserSoilLayer, created last, goes first, and BackfillType, created first, goes last.
            DropTable("main.UserSoilLayer");
            DropTable("main.UnitTestBenchmark");
            DropTable("main.Limit");
            DropTable("main.StandardConstruction");
            DropTable("main.Project");
            DropTable("main.Pole");
            DropTable("main.Output");
            DropTable("main.SoilStrengthCode");
            DropTable("main.SoilStrength");
            DropTable("main.SoilTypePrimary");
            DropTable("main.SoilSymbolOccurrence");
            DropTable("main.SoilLayer");
            DropTable("main.SoilData");
            DropTable("main.SoilOccurrence");
            DropTable("main.Scenario");
            DropTable("main.PoleType");
            DropTable("main.GroundSlope");
            DropTable("main.Criticality");
            // Input goes only after Output and UserSoilLayer, the two tables that depend on it,
            // have already been dropped.
            DropTable("main.Input");
            DropTable("main.BackfillType");
        }
    }
}
