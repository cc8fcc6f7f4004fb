using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace FENRERA.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.BackfillTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.BatchOutputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BackfillTypeID = c.Int(nullable: false),
                        BaseAllowable = c.Double(nullable: false),
                        CriticalityID = c.Int(nullable: false),
                        EffectivePileLength = c.Int(nullable: false),
                        FS_BaseFrictionAvailable = c.Boolean(nullable: false),
                        FS_BaseFrictionPenetration = c.Double(),
                        FS_BearingAvailable = c.Boolean(nullable: false),
                        FS_BearingPenetration = c.Double(),
                        FS_LateralLimitAvailable = c.Boolean(nullable: false),
                        FS_LateralLimitPenetration = c.Double(),
                        FS_Overstress_FrictionAvailable = c.Boolean(nullable: false),
                        FS_Overstress_FrictionPenetration = c.Double(),
                        FS_PointCheck_FrictionAvailable = c.Boolean(nullable: false),
                        FS_PointCheck_FrictionPenetration = c.Double(),
                        FS_ShaftFrictionAvailable = c.Boolean(nullable: false),
                        FS_ShaftFrictionPenetration = c.Double(),
                        GroundSlopeID = c.Int(nullable: false),
                        InitialTorqueBoxPressureMPa = c.Double(nullable: false),
                        InitialTorqueLbft = c.Double(nullable: false),
                        InitialTorqueLowestSlope = c.Int(nullable: false),
                        InitialTorqueUnits = c.String(maxLength: 4000, storeType: "nvarchar"),
                        LeadDepth = c.Int(nullable: false),
                        LimitBearingCapacityAvailable = c.Boolean(nullable: false),
                        LimitBearingCapacityValue = c.Double(),
                        LimitCorrosion = c.Double(nullable: false),
                        LimitPenetration = c.DateTime(nullable: false),
                        LimitShaftFrictionCapacityValue = c.Double(),
                        LimitShaftFrictionCapacityAvailable = c.Boolean(nullable: false),
                        LimitSoil = c.Double(nullable: false),
                        ManufacturingProcess = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Penetration = c.DateTime(nullable: false),
                        PoleID = c.Int(nullable: false),
                        PoleTypeID = c.Int(nullable: false),
                        PointCheckLimit = c.Double(nullable: false),
                        Revision = c.Int(nullable: false),
                        ShaftCorrosion = c.Double(nullable: false),
                        ShaftFrictionAllowable = c.Double(nullable: false),
                        SlopeAngle = c.Double(nullable: false),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        SoilSymbolOccurrenceID = c.Int(nullable: false),
                        StructureOverStress = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BackfillTypes", t => t.BackfillTypeID)
                .ForeignKey("dbo.Criticalities", t => t.CriticalityID)
                .ForeignKey("dbo.Poles", t => t.PoleID)
                .ForeignKey("dbo.SoilSymbolOccurrences", t => t.SoilSymbolOccurrenceID)
                .Index(t => t.PoleID)
                .Index(t => t.CriticalityID)
                .Index(t => t.BackfillTypeID)
                .Index(t => t.SoilSymbolOccurrenceID);
            
            CreateTable(
                "dbo.Criticalities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Label = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Poles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        AppliedDownwardLoading = c.Double(nullable: false),
                        AppliedLateralLoading = c.Double(nullable: false),
                        AppliedMomentLoading = c.Double(nullable: false),
                        AppliedUpwardLoading = c.Double(nullable: false),
                        PoleTypeID = c.Int(nullable: false),
                        IsDummy = c.Int(nullable: false),
                        IsExcluded = c.Boolean(nullable: false),
                        IsExcluded_UserModified = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.PoleTypes", t => t.PoleTypeID, cascadeDelete: true)
                .Index(t => t.PoleTypeID);
            
            CreateTable(
                "dbo.PoleTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SoilSymbolOccurrences",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        UniqueIdentifier = c.String(maxLength: 4000, storeType: "nvarchar"),
                        SymbolOccurrenceName = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilDatas", t => t.SoilDataID, cascadeDelete: true)
                .ForeignKey("dbo.SoilOccurrences", t => t.SoilOccurrenceID, cascadeDelete: true)
                .Index(t => t.SoilDataID)
                .Index(t => t.SoilOccurrenceID);
            
            CreateTable(
                "dbo.SoilDatas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Authors = c.String(maxLength: 4000, storeType: "nvarchar"),
                        SoilDataAttributions = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SoilLayers",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        SoilStrengthID = c.Int(nullable: false),
                        SoilSymbolOccurrenceID = c.Int(nullable: false),
                        SymbolLayerThickness = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilStrengths", t => t.SoilStrengthID)
                .ForeignKey("dbo.SoilSymbolOccurrences", t => t.SoilSymbolOccurrenceID)
                .Index(t => t.SoilStrengthID)
                .Index(t => t.SoilSymbolOccurrenceID);
            
            CreateTable(
                "dbo.SoilStrengths",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Authors = c.String(maxLength: 4000, storeType: "nvarchar"),
                        SoilStrengthCodeID = c.Int(nullable: false),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        StrengthPhiSkinUpper = c.Double(nullable: false),
                        StrengthCohesionUpper = c.Double(nullable: false),
                        StrengthC_disp = c.Double(nullable: false),
                        StrengthCohesionResidualMIT = c.Double(nullable: false),
                        StrengthWeightUserModified = c.Boolean(nullable: false),
                        StrengthWeight = c.Double(),
                        StrengthN60_Preview = c.Int(nullable: false),
                        StrengthN60 = c.Int(nullable: false),
                        StrengthN70 = c.Int(nullable: false),
                        StrengthmCPT_Preview = c.Int(nullable: false),
                        StrengthmCPT = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilStrengthCodes", t => t.SoilStrengthCodeID, cascadeDelete: true)
                .ForeignKey("dbo.SoilTypePrimaries", t => t.SoilTypePrimaryID, cascadeDelete: true)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilStrengthCodeID);
            
            CreateTable(
                "dbo.SoilStrengthCodes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Label = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SoilTypePrimaries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SoilOccurrences",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.GroundSlopes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Label = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Inputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BaseElevation = c.String(maxLength: 4000, storeType: "nvarchar"),
                        BaseElevationSourceTypeID = c.Int(nullable: false),
                        ConstructionInitialDepth = c.Int(nullable: false),
                        AchievableTorqueBoxPressurePSI = c.Int(nullable: false),
                        AchievableTorqueLbft = c.Double(nullable: false),
                        AchievableTorqueLowestSlope = c.Double(nullable: false),
                        BackfillTypeID = c.Int(nullable: false),
                        Class1 = c.Int(nullable: false),
                        Class2 = c.Int(nullable: false),
                        Class3 = c.Int(nullable: false),
                        CorrosionBaseUnit = c.Double(nullable: false),
                        CorrosionShaftUnit = c.Double(nullable: false),
                        CriticalityID = c.Int(nullable: false),
                        EstimatedRodLength = c.Double(),
                        Height_m = c.Double(),
                        GroundSlope_Lowest = c.Double(nullable: false),
                        GroundwaterElevation = c.String(maxLength: 4000, storeType: "nvarchar"),
                        ProjectID = c.Int(nullable: false),
                        PoleID = c.Int(nullable: false),
                        PoleTypeID = c.Int(nullable: false),
                        ShaftBearingFactorBasePenetration = c.Double(),
                        ShaftBearingFactorShaftPenetration = c.Double(),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        GroundSlope = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundSlopeIdx = c.Int(nullable: false),
                        IsDefaultGroundSlope = c.Boolean(nullable: false),
                        IsDefaultBaseElevation = c.Boolean(nullable: false),
                        IsDefaultGroundwaterElevation = c.Boolean(nullable: false),
                        BaseElevation_Preview = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundwaterElevation_Preview = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundSlope_Preview = c.String(maxLength: 4000, storeType: "nvarchar"),
                        IsDefaultUserOverride = c.Boolean(nullable: false),
                        UserOverrideAvailable = c.Boolean(nullable: false),
                        ApplyUserOverrideInBackfill = c.Boolean(nullable: false),
                        BaseElevationForUserOverride = c.String(maxLength: 4000, storeType: "nvarchar"),
                        IsDefaultConstructionInitialDepth = c.Boolean(nullable: false),
                        GroundSlopeForUserOverride = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundSlopeIdxForUserOverride = c.Int(nullable: false),
                        BaseElevation_EFL = c.Double(),
                        GroundwaterElevation_EFL = c.Double(),
                        DepthToGroundwater_EFL = c.Double(),
                        GroundElevation_EFL = c.Double(),
                        RockLineDepth = c.Double(),
                        GroundElevation_LoadCase = c.Double(),
                        DepthToGroundwater_LoadCase = c.Double(),
                        GroundwaterElevation_LoadCase = c.Double(),
                        GroundSlopeIdx_EFL = c.Int(),
                        GroundSlope_EFL = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundSlope_LoadCase = c.String(maxLength: 4000, storeType: "nvarchar"),
                        GroundSlopeFactor = c.Double(),
                        UserOverride_BaseElevation_EFL = c.Double(),
                        UserOverride_GroundwaterElevation_EFL = c.Double(),
                        UserOverride_GroundElevation_EFL = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BackfillTypes", t => t.BackfillTypeID, cascadeDelete: true)
                .ForeignKey("dbo.Criticalities", t => t.CriticalityID, cascadeDelete: true)
                .ForeignKey("dbo.Projects", t => t.ProjectID, cascadeDelete: true)
                .ForeignKey("dbo.Poles", t => t.PoleID, cascadeDelete: true)
                .ForeignKey("dbo.PoleTypes", t => t.PoleTypeID)
                .ForeignKey("dbo.SoilDatas", t => t.SoilDataID)
                .ForeignKey("dbo.SoilOccurrences", t => t.SoilOccurrenceID)
                .Index(t => t.PoleTypeID)
                .Index(t => t.BackfillTypeID)
                .Index(t => t.SoilDataID)
                .Index(t => t.SoilOccurrenceID)
                .Index(t => t.ProjectID)
                .Index(t => t.PoleID)
                .Index(t => t.CriticalityID);
            
            CreateTable(
                "dbo.Outputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        InputID = c.Int(nullable: false),
                        ProjectID = c.Int(nullable: false),
                        RequiredPoleID = c.Int(nullable: false),
                        GoverningLimitID = c.Int(),
                        AchievableToLimit_Ratio = c.Double(nullable: false),
                        BackfillTypeID = c.Int(nullable: false),
                        BaseAllowable = c.Double(nullable: false),
                        CriticalityID = c.Int(nullable: false),
                        EffectivePileLength = c.Int(nullable: false),
                        FS_BaseFrictionAvailable = c.Boolean(nullable: false),
                        FS_BaseFrictionPenetration = c.Double(),
                        FS_BearingAvailable = c.Boolean(nullable: false),
                        FS_BearingPenetration = c.Double(),
                        FS_LateralLimitAvailable = c.Boolean(nullable: false),
                        FS_LateralLimitPenetration = c.Double(),
                        FS_Overstress_FrictionAvailable = c.Boolean(nullable: false),
                        FS_Overstress_FrictionPenetration = c.Double(),
                        FS_PointCheck_FrictionAvailable = c.Boolean(nullable: false),
                        FS_PointCheck_FrictionPenetration = c.Double(),
                        FS_ShaftFrictionAvailable = c.Boolean(nullable: false),
                        FS_ShaftFrictionPenetration = c.Double(),
                        GroundSlopeID = c.Int(nullable: false),
                        InitialToLimitTorque_Ratio = c.Double(nullable: false),
                        InitialTorqueBoxPressureMPa = c.Double(nullable: false),
                        InitialTorqueLbft = c.Double(nullable: false),
                        InitialTorqueLowestSlope = c.Int(nullable: false),
                        InitialTorqueUnits = c.String(maxLength: 4000, storeType: "nvarchar"),
                        LeadDepth = c.Int(nullable: false),
                        LimitBearingCapacityAvailable = c.Boolean(nullable: false),
                        LimitBearingCapacityValue = c.Double(),
                        LimitCorrosion = c.Double(nullable: false),
                        LimitPenetration = c.DateTime(nullable: false),
                        LimitShaftFrictionCapacityValue = c.Double(),
                        LimitShaftFrictionCapacityAvailable = c.Boolean(nullable: false),
                        LimitSoil = c.Double(nullable: false),
                        ManufacturingProcess = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Penetration = c.DateTime(nullable: false),
                        PoleID = c.Int(nullable: false),
                        PoleTypeID = c.Int(nullable: false),
                        PointCheckCapacity = c.Double(),
                        PointCheckLimit = c.Double(nullable: false),
                        Revision = c.Int(nullable: false),
                        ShaftCorrosion = c.Double(nullable: false),
                        ShaftFrictionAllowable = c.Double(nullable: false),
                        SlopeAngle = c.Double(nullable: false),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        SoilSymbolOccurrenceID = c.Int(nullable: false),
                        StructureOverStress = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BackfillTypes", t => t.BackfillTypeID)
                .ForeignKey("dbo.Criticalities", t => t.CriticalityID)
                .ForeignKey("dbo.Projects", t => t.ProjectID)
                .ForeignKey("dbo.Poles", t => t.RequiredPoleID)
                .ForeignKey("dbo.Scenarios", t => t.GoverningLimitID)
                .ForeignKey("dbo.Inputs", t => t.InputID, cascadeDelete: true)
                .Index(t => t.RequiredPoleID)
                .Index(t => t.InputID)
                .Index(t => t.GoverningLimitID)
                .Index(t => t.ProjectID)
                .Index(t => t.CriticalityID)
                .Index(t => t.BackfillTypeID);
            
            CreateTable(
                "dbo.Scenarios",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ScenarioIndex = c.Int(nullable: false),
                        Label = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Priority = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Projects",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ProjectNumber = c.String(maxLength: 4000, storeType: "nvarchar"),
                        PreparedBy = c.String(maxLength: 4000, storeType: "nvarchar"),
                        Submitted = c.String(maxLength: 4000, storeType: "nvarchar"),
                        OwnerProjectID = c.String(maxLength: 4000, storeType: "nvarchar"),
                        IsUserModified = c.Boolean(nullable: false),
                        UserMod_PrepltBy = c.String(maxLength: 4000, storeType: "nvarchar"),
                        UserMod_Submitted = c.String(maxLength: 4000, storeType: "nvarchar"),
                        UploadedFileGuid = c.Guid(nullable: false),
                        Added_EPCTimeStamp = c.DateTime(nullable: false),
                        UserModifiedFileGuid = c.Guid(nullable: false),
                        Modified_EPCTimeStamp = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.UserSoilLayers",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        InputID = c.Int(nullable: false),
                        SoilStrengthCodeID = c.Int(nullable: false),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        Depth_m = c.Double(nullable: false),
                        StrengthCohesionUpper = c.Double(nullable: false),
                        StrengthCohesionUpper_Process = c.Int(nullable: false),
                        StrengthPhiSkinUpper = c.Double(nullable: false),
                        StrengthPhiSkinUpper_Process = c.Int(nullable: false),
                        StrengthWeight = c.Double(nullable: false),
                        StrengthWeight_Process = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Inputs", t => t.InputID, cascadeDelete: true)
                .ForeignKey("dbo.SoilStrengthCodes", t => t.SoilStrengthCodeID)
                .ForeignKey("dbo.SoilTypePrimaries", t => t.SoilTypePrimaryID)
                .Index(t => t.InputID)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilStrengthCodeID);
            
            CreateTable(
                "dbo.Limits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CriticalityID = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                        Corrosion = c.Double(nullable: false),
                        PointCheckUtilization = c.Double(nullable: false),
                        ShaftFrictionUtilization = c.Double(nullable: false),
                        StructuralMaxUtilization = c.Double(nullable: false),
                        SoilUtilization = c.Double(nullable: false),
                        UnityCheckUtilization = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Criticalities", t => t.CriticalityID, cascadeDelete: true)
                .Index(t => t.CriticalityID);
            
            CreateTable(
                "dbo.SoilTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Description = c.String(maxLength: 4000, storeType: "nvarchar"),
                        SoilTypePrimaryID = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilTypePrimaries", t => t.SoilTypePrimaryID)
                .Index(t => t.SoilTypePrimaryID);
            
            CreateTable(
                "dbo.StrengthReductionFactors",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PoleTypeID = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                        ScenarioID = c.Int(nullable: false),
                        ReductionFactor = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.PoleTypes", t => t.PoleTypeID, cascadeDelete: true)
                .ForeignKey("dbo.Scenarios", t => t.ScenarioID, cascadeDelete: true)
                .Index(t => t.PoleTypeID)
                .Index(t => t.ScenarioID);
            
            CreateTable(
                "dbo.UnitTestBenchmarks",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RequiredPoleID = c.Int(nullable: false),
                        HA33_UpliftCapacity = c.Double(nullable: false),
                        HelicalAsMade_Soil50_Torsion = c.Boolean(nullable: false),
                        NoRockLine = c.Int(nullable: false),
                        Rev13_SoilOneLayer50_Torq = c.Int(nullable: false),
                        SoilOneLayer50_Rev13Auto_GovStr_CompStress = c.Double(nullable: false),
                        SoilOneLayer50_Rev13Auto_GovStr_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13Auto_UC_Comp = c.Double(nullable: false),
                        SoilOneLayer50_Rev13Auto_UC_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13BC_GovStr_CompStress = c.Double(nullable: false),
                        SoilOneLayer50_Rev13BC_GovStr_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13BC_UC_Comp = c.Double(nullable: false),
                        SoilOneLayer50_Rev13BC_UC_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13EC_GovStr_CompStress = c.Double(nullable: false),
                        SoilOneLayer50_Rev13EC_GovStr_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13EC_UC_Comp = c.Double(nullable: false),
                        SoilOneLayer50_Rev13EC_UC_Torsion = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_LimitDepth = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_UC_ColJoint = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_UC_Down = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_UC_Lateral = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_UC_Up = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_UC_Uplift = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_FinalPlungeInches = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_FinalPlungeRounded = c.Int(nullable: false),
                        SoilOneLayer50_Rev13_FinalEmbedFt = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_FinalTorque = c.Double(nullable: false),
                        SoilOneLayer50_Rev13_FiltersModel = c.Boolean(nullable: false),
                        SoilOneLayer50_Rev13_FiltersLimits = c.Boolean(nullable: false),
                        SoilOneLayer50_Rev13_Pass = c.Boolean(nullable: false),
                        Penetration_TS = c.DateTime(nullable: false),
                        ProjectID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Poles", t => t.RequiredPoleID, cascadeDelete: true)
                .Index(t => t.RequiredPoleID);
            
        }
    }
}
