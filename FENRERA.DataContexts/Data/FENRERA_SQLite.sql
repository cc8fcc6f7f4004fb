-- FENRERA database: the schema as Entity Framework maps the FENRERA.Entities classes, and SAMPLE
-- reference data for trying the program and running the unit tests. The sample data is made up
-- (plain round figures); it is NOT design data and must not be used to design real poles.
-- The build turns this file into Data/FENRERA_SQLite.db with sqlite3.
-- Text columns that the code looks up without regard to case carry COLLATE NOCASE.

PRAGMA foreign_keys = OFF;
BEGIN TRANSACTION;

CREATE TABLE [PoleTypes] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT COLLATE NOCASE,
	[PoleTypeEnum] INTEGER NOT NULL
);
CREATE TABLE [Poles] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Designation] TEXT COLLATE NOCASE,
	[PoleTypeID] INTEGER,
	[Length] REAL NOT NULL,
	[UltimateTipLoad] REAL NOT NULL,
	[ButtDiameter] REAL NOT NULL,
	[TipDiameter] REAL NOT NULL,
	[Thickness] REAL NOT NULL,
	[Stay] BOOLEAN NOT NULL,
	[Prestressed] BOOLEAN NOT NULL,
	[PoleClass] TEXT,
	FOREIGN KEY ([PoleTypeID]) REFERENCES [PoleTypes] ([Id])
);
CREATE TABLE [BackfillTypes] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[BackfillTypeEnum] INTEGER NOT NULL,
	[Name] TEXT COLLATE NOCASE
);
CREATE TABLE [Criticalities] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[CriticalityEnum] INTEGER NOT NULL,
	[Name] TEXT COLLATE NOCASE,
	[Description] TEXT
);
CREATE TABLE [Limits] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[CriticalityID] INTEGER NOT NULL,
	[UltDeflectionLimit] REAL NOT NULL,
	[UltRotationLimit] REAL NOT NULL,
	[ServDeflectionLimit] REAL NOT NULL,
	[ServRotationLimit] REAL NOT NULL,
	[PermDeflectionLimit] REAL NOT NULL,
	[PermRotationLimit] REAL NOT NULL,
	FOREIGN KEY ([CriticalityID]) REFERENCES [Criticalities] ([Id]) ON DELETE CASCADE
);
CREATE TABLE [Scenarios] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[ScenarioEnum] INTEGER NOT NULL,
	[Name] TEXT COLLATE NOCASE
);
CREATE TABLE [StrengthReductionFactors] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[PoleTypeID] INTEGER,
	[ScenarioID] INTEGER,
	[Value] REAL NOT NULL,
	FOREIGN KEY ([PoleTypeID]) REFERENCES [PoleTypes] ([Id]),
	FOREIGN KEY ([ScenarioID]) REFERENCES [Scenarios] ([Id])
);
CREATE TABLE [Projects] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT COLLATE NOCASE,
	[CreatedBy] UNIQUEIDENTIFIER,
	[DateCreated] DATETIME,
	[UpdatedBy] UNIQUEIDENTIFIER,
	[DateUpdated] DATETIME
);
CREATE TABLE [SoilDatas] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT NOT NULL COLLATE NOCASE
);
CREATE TABLE [SoilOccurrences] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT COLLATE NOCASE
);
CREATE TABLE [SoilSymbolOccurrences] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[SoilDataID] INTEGER NOT NULL,
	[SoilOccurrenceID] INTEGER NOT NULL,
	[NumberOfLayers] INTEGER NOT NULL,
	[MaxDepth] TEXT,
	[Warnings] TEXT,
	FOREIGN KEY ([SoilDataID]) REFERENCES [SoilDatas] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([SoilOccurrenceID]) REFERENCES [SoilOccurrences] ([Id]) ON DELETE CASCADE
);
CREATE TABLE [SoilTypePrimaries] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT COLLATE NOCASE
);
CREATE TABLE [SoilStrengthCodes] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Code] TEXT,
	[Name] TEXT COLLATE NOCASE
);
CREATE TABLE [SoilStrengths] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Code] TEXT,
	[Name] TEXT COLLATE NOCASE,
	[SoilTypePrimaryID] INTEGER,
	[SptBlowCount] INTEGER,
	[Cohesion] REAL,
	[FrictionAngle] REAL,
	[Density] REAL NOT NULL,
	[DensitySubmerged] REAL,
	[Eps50] REAL,
	[SoilType2] INTEGER NOT NULL,
	[InitialStiffness] INTEGER NOT NULL,
	[InitialStiffnessSubmerged] INTEGER,
	[SoilStrengthCodeID] INTEGER,
	FOREIGN KEY ([SoilStrengthCodeID]) REFERENCES [SoilStrengthCodes] ([Id]),
	FOREIGN KEY ([SoilTypePrimaryID]) REFERENCES [SoilTypePrimaries] ([Id])
);
CREATE TABLE [SoilLayers] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[ThicknessCM] INTEGER NOT NULL,
	[LayerNum] INTEGER NOT NULL,
	[SoilStrengthID] INTEGER,
	[SoilSymbolOccurrenceID] INTEGER,
	FOREIGN KEY ([SoilStrengthID]) REFERENCES [SoilStrengths] ([Id]),
	FOREIGN KEY ([SoilSymbolOccurrenceID]) REFERENCES [SoilSymbolOccurrences] ([Id])
);
CREATE TABLE [SoilTypes] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT COLLATE NOCASE,
	[SoilTypePrimaryID] INTEGER,
	FOREIGN KEY ([SoilTypePrimaryID]) REFERENCES [SoilTypePrimaries] ([Id])
);
CREATE TABLE [GroundSlopes] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Name] TEXT NOT NULL COLLATE NOCASE,
	[Value] REAL NOT NULL
);
CREATE TABLE [StandardConstructions] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[DrawingNumber] TEXT,
	[Arrangement] TEXT,
	[PoleTypeID] INTEGER NOT NULL,
	[BackfillTypeID] INTEGER NOT NULL,
	FOREIGN KEY ([BackfillTypeID]) REFERENCES [BackfillTypes] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([PoleTypeID]) REFERENCES [PoleTypes] ([Id]) ON DELETE CASCADE
);
CREATE TABLE [Inputs] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[PoleName] TEXT COLLATE NOCASE,
	[PoleTypeID] INTEGER NOT NULL,
	[PoleID] INTEGER NOT NULL,
	[SoilDataID] INTEGER NOT NULL,
	[SoilOccurrenceID] INTEGER NOT NULL,
	[MinDistanceGroundlineToTop] REAL NOT NULL,
	[BackfillTypeID] INTEGER NOT NULL,
	[DepthToWaterTable] REAL,
	[GroundSlope] REAL NOT NULL,
	[ProjectID] INTEGER NOT NULL,
	[Latitude] REAL,
	[Longtitude] REAL,
	[CheckUltimate] BOOLEAN NOT NULL,
	[UseUserSoil] BOOLEAN NOT NULL,
	[CriticalityID] INTEGER,
	[Number] INTEGER NOT NULL,
	[CreatedBy] UNIQUEIDENTIFIER,
	[DateCreated] DATETIME,
	[UpdatedBy] UNIQUEIDENTIFIER,
	[DateUpdated] DATETIME,
	FOREIGN KEY ([BackfillTypeID]) REFERENCES [BackfillTypes] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([CriticalityID]) REFERENCES [Criticalities] ([Id]),
	FOREIGN KEY ([ProjectID]) REFERENCES [Projects] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([PoleID]) REFERENCES [Poles] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([PoleTypeID]) REFERENCES [PoleTypes] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([SoilDataID]) REFERENCES [SoilDatas] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([SoilOccurrenceID]) REFERENCES [SoilOccurrences] ([Id]) ON DELETE CASCADE
);
CREATE TABLE [Outputs] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[InputID] INTEGER NOT NULL,
	[ProjectID] INTEGER,
	[ValidCalc] BOOLEAN NOT NULL,
	[RequiredPoleID] INTEGER,
	[RequiredEmbedmentDepth] REAL NOT NULL,
	[MinAugerSize] INTEGER NOT NULL,
	[Ultimate_GL_DeflectionLimit] REAL,
	[Ultimate_GL_RotationLimit] REAL,
	[Ultimate_GL_DeflectionResult] REAL,
	[Ultimate_GL_RotationResult] REAL,
	[Ultimate_PercentRotationFromPoleStiffness] REAL,
	[Serv_GL_DeflectionLimit] REAL,
	[Serv_GL_RotationLimit] REAL,
	[Serv_GL_DeflectionResult] REAL,
	[Serv_GL_RotationResult] REAL,
	[Serv_PercentRotationFromPoleStiffness] REAL,
	[Perm_GL_DeflectionLimit] REAL,
	[Perm_GL_RotationLimit] REAL,
	[Perm_GL_DeflectionResult] REAL,
	[Perm_GL_RotationResult] REAL,
	[Perm_PercentRotationFromPoleStiffness] REAL,
	[CalculatorVersion] INTEGER NOT NULL,
	[CalculationsDate] DATETIME NOT NULL,
	[UserID] UNIQUEIDENTIFIER,
	[GoverningLimitID] INTEGER,
	[BendingMoment] REAL,
	[InputHashCode] INTEGER,
	FOREIGN KEY ([GoverningLimitID]) REFERENCES [Scenarios] ([Id]),
	FOREIGN KEY ([InputID]) REFERENCES [Inputs] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([ProjectID]) REFERENCES [Projects] ([Id]),
	FOREIGN KEY ([RequiredPoleID]) REFERENCES [Poles] ([Id])
);
CREATE TABLE [UserSoilLayers] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[InputID] INTEGER NOT NULL,
	[ThicknessM] REAL NOT NULL,
	[SoilTypePrimaryID] INTEGER,
	[LayerNum] INTEGER NOT NULL,
	[SoilStrengthCodeID] INTEGER,
	FOREIGN KEY ([InputID]) REFERENCES [Inputs] ([Id]) ON DELETE CASCADE,
	FOREIGN KEY ([SoilStrengthCodeID]) REFERENCES [SoilStrengthCodes] ([Id]),
	FOREIGN KEY ([SoilTypePrimaryID]) REFERENCES [SoilTypePrimaries] ([Id])
);
CREATE TABLE [BatchOutputs] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[PoleID] INTEGER,
	[CriticalityID] INTEGER,
	[BackfillTypeID] INTEGER,
	[SoilSymbolOccurrenceID] INTEGER,
	[ValidCalc] BOOLEAN NOT NULL,
	[RequiredEmbedmentDepthSustained] REAL,
	[RequiredEmbedmentDepthServiceability] REAL,
	[RequiredEmbedmentDepthUltimate] REAL,
	[Ultimate_GL_DeflectionResult] REAL,
	[Ultimate_GL_RotationResult] REAL,
	[Serv_GL_DeflectionResult] REAL,
	[Serv_GL_RotationResult] REAL,
	[Perm_GL_DeflectionResult] REAL,
	[Perm_GL_RotationResult] REAL,
	[BendingMoment] REAL,
	FOREIGN KEY ([BackfillTypeID]) REFERENCES [BackfillTypes] ([Id]),
	FOREIGN KEY ([CriticalityID]) REFERENCES [Criticalities] ([Id]),
	FOREIGN KEY ([PoleID]) REFERENCES [Poles] ([Id]),
	FOREIGN KEY ([SoilSymbolOccurrenceID]) REFERENCES [SoilSymbolOccurrences] ([Id])
);
CREATE TABLE [UnitTestBenchmarks] (
	[Id] INTEGER PRIMARY KEY AUTOINCREMENT,
	[UnitTestNumber] INTEGER NOT NULL,
	[CalculatorVersion] INTEGER NOT NULL,
	[UseLargeIncrements] BOOLEAN NOT NULL,
	[RequiredPoleID] INTEGER,
	[RequiredEmbedmentDepth] REAL NOT NULL,
	[Ultimate_GL_DeflectionResult] REAL,
	[Ultimate_GL_RotationResult] REAL,
	[Serv_GL_DeflectionResult] REAL,
	[Serv_GL_RotationResult] REAL,
	[Perm_GL_DeflectionResult] REAL,
	[Perm_GL_RotationResult] REAL,
	[CalculationsDate] DATETIME NOT NULL,
	[UserID] UNIQUEIDENTIFIER,
	FOREIGN KEY ([RequiredPoleID]) REFERENCES [Poles] ([Id])
);

-- ===== SAMPLE DATA (not design data) =====

-- One pole type per pole family the calculator knows (PoleTypeEnum).
INSERT INTO [PoleTypes] ([Id], [Name], [PoleTypeEnum]) VALUES
	(1, 'Timber', 1),
	(2, 'Concrete', 2),
	(3, 'Steel', 3),
	(4, 'Fibreglass', 4);

-- Sample pole catalogue: per type a few tip loads (kN), each in a run of lengths (m), so the
-- calculator can step up to a longer pole. Diameters and wall thickness in mm.
INSERT INTO [Poles] ([Id], [Designation], [PoleTypeID], [Length], [UltimateTipLoad], [ButtDiameter], [TipDiameter], [Thickness], [Stay], [Prestressed], [PoleClass]) VALUES
	(36, 'T11/6', 1, 11.0, 6, 368, 280, 0, 0, 0, 'Standard'),
	(37, 'T12.5/6', 1, 12.5, 6, 380, 280, 0, 0, 0, 'Standard'),
	(38, 'T14/6', 1, 14.0, 6, 392, 280, 0, 0, 0, 'Standard'),
	(39, 'T15.5/6', 1, 15.5, 6, 404, 280, 0, 0, 0, 'Standard'),
	(40, 'T17/6', 1, 17.0, 6, 416, 280, 0, 0, 0, 'Standard'),
	(41, 'T18.5/6', 1, 18.5, 6, 428, 280, 0, 0, 0, 'Standard'),
	(42, 'T20/6', 1, 20.0, 6, 440, 280, 0, 0, 0, 'Standard'),
	(43, 'T11/8', 1, 11.0, 8, 378, 290, 0, 0, 0, 'Standard'),
	(44, 'T12.5/8', 1, 12.5, 8, 390, 290, 0, 0, 0, 'Standard'),
	(45, 'T14/8', 1, 14.0, 8, 402, 290, 0, 0, 0, 'Standard'),
	(46, 'T15.5/8', 1, 15.5, 8, 414, 290, 0, 0, 0, 'Standard'),
	(47, 'T17/8', 1, 17.0, 8, 426, 290, 0, 0, 0, 'Standard'),
	(48, 'T18.5/8', 1, 18.5, 8, 438, 290, 0, 0, 0, 'Standard'),
	(49, 'T20/8', 1, 20.0, 8, 450, 290, 0, 0, 0, 'Standard'),
	(50, 'T11/12', 1, 11.0, 12, 398, 310, 0, 0, 0, 'Standard'),
	(51, 'T12.5/12', 1, 12.5, 12, 410, 310, 0, 0, 0, 'Standard'),
	(52, 'T14/12', 1, 14.0, 12, 422, 310, 0, 0, 0, 'Standard'),
	(53, 'T15.5/12', 1, 15.5, 12, 434, 310, 0, 0, 0, 'Standard'),
	(54, 'T17/12', 1, 17.0, 12, 446, 310, 0, 0, 0, 'Standard'),
	(55, 'T18.5/12', 1, 18.5, 12, 458, 310, 0, 0, 0, 'Standard'),
	(56, 'T20/12', 1, 20.0, 12, 470, 310, 0, 0, 0, 'Standard'),
	(57, 'T11/16', 1, 11.0, 16, 418, 330, 0, 0, 0, 'Standard'),
	(58, 'T12.5/16', 1, 12.5, 16, 430, 330, 0, 0, 0, 'Standard'),
	(59, 'T14/16', 1, 14.0, 16, 442, 330, 0, 0, 0, 'Standard'),
	(60, 'T15.5/16', 1, 15.5, 16, 454, 330, 0, 0, 0, 'Standard'),
	(61, 'T17/16', 1, 17.0, 16, 466, 330, 0, 0, 0, 'Standard'),
	(62, 'T18.5/16', 1, 18.5, 16, 478, 330, 0, 0, 0, 'Standard'),
	(63, 'T20/16', 1, 20.0, 16, 490, 330, 0, 0, 0, 'Standard'),
	(80, 'C12.5/16', 2, 12.5, 16, 473, 232, 60, 0, 0, 'Standard'),
	(81, 'C15/16', 2, 15.0, 16, 498, 232, 60, 0, 0, 'Standard'),
	(82, 'C17.5/16', 2, 17.5, 16, 523, 232, 60, 0, 0, 'Standard'),
	(83, 'C20/16', 2, 20.0, 16, 548, 232, 60, 0, 0, 'Standard'),
	(84, 'C24/16', 2, 24.0, 16, 588, 232, 60, 0, 0, 'Standard'),
	(85, 'C27/16', 2, 27.0, 16, 618, 232, 60, 0, 0, 'Standard'),
	(86, 'C30/16', 2, 30.0, 16, 648, 232, 60, 0, 0, 'Standard'),
	(87, 'C36/16', 2, 36.0, 16, 708, 232, 60, 0, 0, 'Standard'),
	(100, 'C12.5/24', 2, 12.5, 24, 497, 248, 60, 0, 0, 'Standard'),
	(101, 'C15/24', 2, 15.0, 24, 522, 248, 60, 0, 0, 'Standard'),
	(102, 'C17.5/24', 2, 17.5, 24, 547, 248, 60, 0, 0, 'Standard'),
	(103, 'C20/24', 2, 20.0, 24, 572, 248, 60, 0, 0, 'Standard'),
	(104, 'C24/24', 2, 24.0, 24, 612, 248, 60, 0, 0, 'Standard'),
	(105, 'C27/24', 2, 27.0, 24, 642, 248, 60, 0, 0, 'Standard'),
	(106, 'C30/24', 2, 30.0, 24, 672, 248, 60, 0, 0, 'Standard'),
	(107, 'C36/24', 2, 36.0, 24, 732, 248, 60, 0, 0, 'Standard'),
	(160, 'C12.5/40', 2, 12.5, 40, 545, 280, 60, 0, 0, 'Standard'),
	(161, 'C15/40', 2, 15.0, 40, 570, 280, 60, 0, 0, 'Standard'),
	(162, 'C17.5/40', 2, 17.5, 40, 595, 280, 60, 0, 0, 'Standard'),
	(163, 'C20/40', 2, 20.0, 40, 620, 280, 60, 0, 0, 'Standard'),
	(164, 'C24/40', 2, 24.0, 40, 660, 280, 60, 0, 0, 'Standard'),
	(165, 'C27/40', 2, 27.0, 40, 690, 280, 60, 0, 0, 'Standard'),
	(166, 'C30/40', 2, 30.0, 40, 720, 280, 60, 0, 0, 'Standard'),
	(167, 'C36/40', 2, 36.0, 40, 780, 280, 60, 0, 0, 'Standard'),
	(171, 'S10/10', 3, 10.0, 10, 380, 180, 6, 0, 0, 'Standard'),
	(172, 'S12/10', 3, 12.0, 10, 396, 180, 6, 0, 0, 'Standard'),
	(173, 'S14/10', 3, 14.0, 10, 412, 180, 6, 0, 0, 'Standard'),
	(174, 'S16/10', 3, 16.0, 10, 428, 180, 6, 0, 0, 'Standard'),
	(175, 'S18/10', 3, 18.0, 10, 444, 180, 6, 0, 0, 'Standard'),
	(176, 'S20/10', 3, 20.0, 10, 460, 180, 6, 0, 0, 'Standard'),
	(177, 'S22/10', 3, 22.0, 10, 476, 180, 6, 0, 0, 'Standard'),
	(178, 'S25/10', 3, 25.0, 10, 500, 180, 6, 0, 0, 'Standard'),
	(190, 'S10/20', 3, 10.0, 20, 430, 210, 6, 0, 0, 'Standard'),
	(191, 'S12/20', 3, 12.0, 20, 446, 210, 6, 0, 0, 'Standard'),
	(192, 'S14/20', 3, 14.0, 20, 462, 210, 6, 0, 0, 'Standard'),
	(193, 'S16/20', 3, 16.0, 20, 478, 210, 6, 0, 0, 'Standard'),
	(194, 'S18/20', 3, 18.0, 20, 494, 210, 6, 0, 0, 'Standard'),
	(195, 'S20/20', 3, 20.0, 20, 510, 210, 6, 0, 0, 'Standard'),
	(196, 'S22/20', 3, 22.0, 20, 526, 210, 6, 0, 0, 'Standard'),
	(197, 'S25/20', 3, 25.0, 20, 550, 210, 6, 0, 0, 'Standard'),
	(243, 'F9/8', 4, 9.0, 8, 332, 260, 12, 0, 0, 'Standard'),
	(244, 'F10.5/8', 4, 10.5, 8, 344, 260, 12, 0, 0, 'Standard'),
	(245, 'F12/8', 4, 12.0, 8, 356, 260, 12, 0, 0, 'Standard'),
	(246, 'F13.5/8', 4, 13.5, 8, 368, 260, 12, 0, 0, 'Standard'),
	(247, 'F15/8', 4, 15.0, 8, 380, 260, 12, 0, 0, 'Standard'),
	(248, 'F16.5/8', 4, 16.5, 8, 392, 260, 12, 0, 0, 'Standard'),
	(249, 'F18/8', 4, 18.0, 8, 404, 260, 12, 0, 0, 'Standard'),
	(250, 'F20/8', 4, 20.0, 8, 420, 260, 12, 0, 0, 'Standard'),
	(251, 'F22/8', 4, 22.0, 8, 436, 260, 12, 0, 0, 'Standard'),
	(252, 'F9/12', 4, 9.0, 12, 352, 280, 12, 0, 0, 'Standard'),
	(253, 'F10.5/12', 4, 10.5, 12, 364, 280, 12, 0, 0, 'Standard'),
	(254, 'F12/12', 4, 12.0, 12, 376, 280, 12, 0, 0, 'Standard'),
	(255, 'F13.5/12', 4, 13.5, 12, 388, 280, 12, 0, 0, 'Standard'),
	(256, 'F15/12', 4, 15.0, 12, 400, 280, 12, 0, 0, 'Standard'),
	(257, 'F16.5/12', 4, 16.5, 12, 412, 280, 12, 0, 0, 'Standard'),
	(258, 'F18/12', 4, 18.0, 12, 424, 280, 12, 0, 0, 'Standard'),
	(259, 'F20/12', 4, 20.0, 12, 440, 280, 12, 0, 0, 'Standard'),
	(260, 'F22/12', 4, 22.0, 12, 456, 280, 12, 0, 0, 'Standard');

INSERT INTO [BackfillTypes] ([Id], [BackfillTypeEnum], [Name]) VALUES
	(1, 1, 'Native Excavation'),
	(2, 2, 'Flowable Fill'),
	(3, 3, 'Grout Mix'),
	(4, 4, 'Concrete 14MPa');

-- Security levels named as the unit tests and the batch import name them.
INSERT INTO [Criticalities] ([Id], [CriticalityEnum], [Name], [Description]) VALUES
	(1, 1, '1', 'Security level 1 (sample)'),
	(2, 2, '2', 'Security level 2 (sample)'),
	(3, 3, '3', 'Security level 3 (sample)');

-- Groundline limits per security level: deflection in mm, rotation in degrees.
INSERT INTO [Limits] ([Id], [CriticalityID], [UltDeflectionLimit], [UltRotationLimit], [ServDeflectionLimit], [ServRotationLimit], [PermDeflectionLimit], [PermRotationLimit]) VALUES
	(1, 1, 100, 2.0, 50, 1.0, 25, 0.5),
	(2, 2, 125, 2.5, 65, 1.25, 35, 0.65),
	(3, 3, 150, 3.0, 80, 1.5, 45, 0.8);

INSERT INTO [Scenarios] ([Id], [ScenarioEnum], [Name]) VALUES
	(1, 1, 'Ultimate'),
	(2, 2, 'Serviceability'),
	(3, 3, 'Permanent');

-- Ultimate strength reduction factor per pole type.
INSERT INTO [StrengthReductionFactors] ([Id], [PoleTypeID], [ScenarioID], [Value]) VALUES
	(1, 1, 1, 0.6),
	(2, 2, 1, 0.8),
	(3, 3, 1, 0.9),
	(4, 4, 1, 0.7);

-- The default project (DataInformation.DefaultProjectId).
INSERT INTO [Projects] ([Id], [Name]) VALUES
	(1, 'Default Project');

INSERT INTO [GroundSlopes] ([Id], [Name], [Value]) VALUES
	(1, '0', 0),
	(2, '5', 5),
	(3, '10', 10),
	(4, '15', 15);

-- Primary soil types at the ids the code uses (SoilTypePrimary.Clay_Id, Sand_Id).
INSERT INTO [SoilTypePrimaries] ([Id], [Name]) VALUES
	(1, 'Clay'),
	(2, 'Sand');
INSERT INTO [SoilTypes] ([Id], [Name], [SoilTypePrimaryID]) VALUES
	(1, 'Clay', 1),
	(2, 'Sand', 2);
INSERT INTO [SoilStrengthCodes] ([Id], [Code], [Name]) VALUES
	(1, 'L', 'Low'),
	(2, 'M', 'Medium'),
	(3, 'H', 'High');

-- Soil strengths: cohesion kPa, friction angle degrees, densities kN/m3, initial stiffness kN/m3.
INSERT INTO [SoilStrengths] ([Id], [Code], [Name], [SoilTypePrimaryID], [SptBlowCount], [Cohesion], [FrictionAngle], [Density], [DensitySubmerged], [Eps50], [SoilType2], [InitialStiffness], [InitialStiffnessSubmerged], [SoilStrengthCodeID]) VALUES
	(1, 'C1', 'Soft Clay', 1, 2, 20, NULL, 16, 6, 0.02, 1, 8000, NULL, 1),
	(2, 'C2', 'Firm Clay', 1, 6, 50, NULL, 18, 8, 0.01, 1, 27000, NULL, 2),
	(3, 'C3', 'Stiff Clay', 1, 15, 100, NULL, 19, 9, 0.007, 1, 135000, NULL, 3),
	(4, 'S1', 'Loose Sand', 2, 6, NULL, 29, 17, 8, NULL, 2, 5400, 5400, 1),
	(5, 'S2', 'Medium Dense Sand', 2, 20, NULL, 34, 18, 9.5, NULL, 2, 16300, 11000, 2),
	(6, 'S3', 'Dense Sand', 2, 40, NULL, 38, 19.5, 10, NULL, 2, 34000, 22000, 3);

INSERT INTO [SoilOccurrences] ([Id], [Name]) VALUES
	(1, 'Generally'),
	(2, 'Upper Slopes & Crests'),
	(3, 'Upstream of Maitland'),
	(4, 'Lower Tracts'),
	(5, 'Well Drained');

INSERT INTO [SoilDatas] ([Id], [Name]) VALUES
	(1, 'bh'),
	(2, 'cg'),
	(3, 'gh'),
	(4, 'hu'),
	(5, 'me'),
	(6, 'pr'),
	(7, 'sl'),
	(8, 'ya'),
	(9, 'waz'),
	(10, 'ww'),
	(11, 'hn');

-- Soil profiles: each soil symbol with the occurrence(s) it is found in, and its layers from the top.
INSERT INTO [SoilSymbolOccurrences] ([Id], [SoilDataID], [SoilOccurrenceID], [NumberOfLayers], [MaxDepth], [Warnings]) VALUES
	(1, 1, 2, 3, '5', NULL),
	(2, 1, 1, 2, '5', NULL),
	(3, 2, 1, 3, '5', NULL),
	(4, 3, 1, 3, '6', NULL),
	(5, 4, 3, 3, '6', NULL),
	(6, 5, 1, 2, '3', NULL),
	(7, 6, 1, 3, '6', NULL),
	(8, 7, 1, 2, '3', NULL),
	(9, 8, 4, 3, '6', NULL),
	(10, 9, 5, 2, '4', NULL),
	(11, 10, 1, 3, '5', NULL),
	(12, 11, 1, 2, '5', NULL);
INSERT INTO [SoilLayers] ([Id], [ThicknessCM], [LayerNum], [SoilStrengthID], [SoilSymbolOccurrenceID]) VALUES
	(1, 60, 1, 2, 1),
	(2, 140, 2, 3, 1),
	(3, 300, 3, 6, 1),
	(4, 100, 1, 2, 2),
	(5, 400, 2, 5, 2),
	(6, 50, 1, 1, 3),
	(7, 150, 2, 2, 3),
	(8, 300, 3, 3, 3),
	(9, 80, 1, 4, 4),
	(10, 220, 2, 5, 4),
	(11, 300, 3, 6, 4),
	(12, 120, 1, 1, 5),
	(13, 180, 2, 4, 5),
	(14, 300, 3, 5, 5),
	(15, 40, 1, 2, 6),
	(16, 260, 2, 3, 6),
	(17, 100, 1, 4, 7),
	(18, 200, 2, 2, 7),
	(19, 300, 3, 6, 7),
	(20, 70, 1, 2, 8),
	(21, 230, 2, 5, 8),
	(22, 100, 1, 2, 9),
	(23, 200, 2, 3, 9),
	(24, 300, 3, 5, 9),
	(25, 60, 1, 5, 10),
	(26, 340, 2, 6, 10),
	(27, 90, 1, 2, 11),
	(28, 110, 2, 4, 11),
	(29, 300, 3, 3, 11),
	(30, 200, 1, 5, 12),
	(31, 300, 2, 3, 12);

-- Standard footing drawings per pole type and backfill type.
INSERT INTO [StandardConstructions] ([Id], [DrawingNumber], [Arrangement], [PoleTypeID], [BackfillTypeID]) VALUES
	(1, 'SAMPLE-11', '1', 1, 1),
	(2, 'SAMPLE-12', '2', 1, 2),
	(3, 'SAMPLE-13', '3', 1, 3),
	(4, 'SAMPLE-14', '4', 1, 4),
	(5, 'SAMPLE-21', '1', 2, 1),
	(6, 'SAMPLE-22', '2', 2, 2),
	(7, 'SAMPLE-23', '3', 2, 3),
	(8, 'SAMPLE-24', '4', 2, 4),
	(9, 'SAMPLE-31', '1', 3, 1),
	(10, 'SAMPLE-32', '2', 3, 2),
	(11, 'SAMPLE-33', '3', 3, 3),
	(12, 'SAMPLE-34', '4', 3, 4),
	(13, 'SAMPLE-41', '1', 4, 1),
	(14, 'SAMPLE-42', '2', 4, 2),
	(15, 'SAMPLE-43', '3', 4, 3),
	(16, 'SAMPLE-44', '4', 4, 4);

-- Unit test benchmarks (calculator version 9, small and large increments). No original benchmark
-- values exist: these rows were recorded once by running the calculator on the sample data above
-- (FenreraTests' scenario inputs), so they check that results stay the same, not that they are right.
INSERT INTO [UnitTestBenchmarks] ([Id], [UnitTestNumber], [CalculatorVersion], [UseLargeIncrements], [RequiredPoleID], [RequiredEmbedmentDepth], [Ultimate_GL_DeflectionResult], [Ultimate_GL_RotationResult], [Serv_GL_DeflectionResult], [Serv_GL_RotationResult], [Perm_GL_DeflectionResult], [Perm_GL_RotationResult], [CalculationsDate], [UserID]) VALUES
	(1, 1, 9, 0, 45, 2.05, 0.039216306925885826, 1.9871010005486727, 0.00681009601235151, 0.27008052991616827, 0.0010078485329956743, 0.0071424559009023447, '2026-12-13 00:00:00', NULL),
	(2, 1, 9, 1, 45, 2.1, 0.030646555993626742, 1.4824655093882733, 0.0058040935948596717, 0.21018257623339592, 0.0009556777473686413, 0.0045929521994368394, '2026-12-13 00:00:00', NULL),
	(3, 2, 9, 0, 80, 2.7499999999999973, 0.070463379581621924, 1.9689953598283432, 0.017593477972149829, 0.43224232751497516, 0.00424553061739241, 0.078189858108053678, '2026-12-13 00:00:00', NULL),
	(4, 2, 9, 1, 80, 2.8000000000000007, 0.063046258094938176, 1.7068543724320768, 0.016316933500153095, 0.39078655300183868, 0.0042381990568721439, 0.077879385742455648, '2026-12-13 00:00:00', NULL),
	(5, 3, 9, 0, 174, 2.6999999999999971, 0.079519496204942683, 2.1395892306351105, 0.01784695193222981, 0.48724361470337146, 0.0059460339892182168, 0.16559570699634435, '2026-12-13 00:00:00', NULL),
	(6, 3, 9, 1, 174, 2.7000000000000006, 0.079519496157679725, 2.13958922941269, 0.034426732091032315, 1.0149266284839684, 0.007668949764831204, 0.22896202458185624, '2026-12-13 00:00:00', NULL),
	(7, 4, 9, 0, 243, 2.7499999999999978, 0.075265220627435014, 1.9509748940737488, 0.02840614770233826, 0.62011141431625538, 0.0095945670531054749, 0.14166820433468075, '2026-12-13 00:00:00', NULL),
	(8, 4, 9, 1, 243, 2.8000000000000012, 0.069400667480159231, 1.7535670950070115, 0.027595909419516576, 0.59510888602912515, 0.00950245643008685, 0.13856152025049662, '2026-12-13 00:00:00', NULL),
	(9, 5, 9, 0, 56, 2.6, 0.027069600287115209, 0.947641679677345, 0.0065887335697400904, 0.1841711688486109, 0.0015617373192340711, 0.023431825176608689, '2026-12-13 00:00:00', NULL),
	(10, 5, 9, 1, 56, 2.6, 0.027069600287115209, 0.947641679677345, 0.0065887335697400904, 0.1841711688486109, 0.0015617373192340711, 0.023431825176608689, '2026-12-13 00:00:00', NULL),
	(11, 6, 9, 0, 104, 4.0499999999999963, 0.1404928980505194, 2.8286639911284253, 0.037776087638766505, 0.84740333541483814, 0.011803367220373409, 0.28111135619694044, '2026-12-13 00:00:00', NULL),
	(12, 6, 9, 1, 104, 4.1000000000000005, 0.12417228043953769, 2.5191809231136912, 0.036127111493369883, 0.81217655593559979, 0.011696104454586824, 0.27867295794297575, '2026-12-13 00:00:00', NULL),
	(13, 7, 9, 0, 197, 3.1, 0.055297318821331529, 1.534589783956448, 0.020375248810781017, 0.56246195326215587, 0.0075389111650998718, 0.20253521278767778, '2026-12-13 00:00:00', NULL),
	(14, 7, 9, 1, 197, 3.1, 0.055297318821331529, 1.534589783956448, 0.020375248810781017, 0.56246195326215587, 0.0075389111650998718, 0.20253521278767778, '2026-12-13 00:00:00', NULL),
	(15, 8, 9, 0, 259, 3.1999999999999966, 0.096985750725769843, 2.3241036638081294, 0.034584041689600192, 0.54793130574548021, 0.012709616027337604, 0.0729479954828518, '2026-12-13 00:00:00', NULL),
	(16, 8, 9, 1, 259, 3.2000000000000006, 0.0969857507261733, 2.3241036638848303, 0.03458404168979947, 0.54793130576039539, 0.012709616027438449, 0.07294799548751163, '2026-12-13 00:00:00', NULL),
	(17, 9, 9, 0, 167, 4.2, 0.082889488052875632, 1.7743385691938154, 0.0312258516362146, 0.72443066841021286, 0.012317369732925493, 0.296191276010325, '2026-12-13 00:00:00', NULL),
	(18, 9, 9, 1, 167, 4.2, 0.082889488052875632, 1.7743385691938154, 0.0312258516362146, 0.72443066841021286, 0.012317369732925493, 0.296191276010325, '2026-12-13 00:00:00', NULL),
	(19, 10, 9, 0, 37, 1.85, 0.0076143366831307926, 0.25576664110565384, 0.0022187602069835889, 0.038786828813563989, 0.00066529261272847294, 0, '2026-12-13 00:00:00', NULL),
	(20, 10, 9, 1, 37, 1.9, 0.0063692674975983892, 0.19115941711400766, 0.0019912572788656105, 0.027117471014870248, 0.00064999992125525541, 0, '2026-12-13 00:00:00', NULL),
	(21, 11, 9, 0, 84, 3.2499999999999991, 0.080655214906263969, 1.9498793285922931, 0.022797928615996464, 0.54545703128913492, 0.006087239493423293, 0.13914400093057197, '2026-12-13 00:00:00', NULL),
	(22, 11, 9, 1, 84, 3.3000000000000003, 0.074281638201206382, 1.7757924903717739, 0.021633194308429322, 0.51430129609800912, 0.00598171012287241, 0.13616042537504094, '2026-12-13 00:00:00', NULL),
	(23, 12, 9, 0, 172, 2.5499999999999985, 0.0540234070431311, 1.5790976426481469, 0.014560873933871035, 0.42009010643346267, 0.00590547608385111, 0.16618915844166751, '2026-12-13 00:00:00', NULL),
	(24, 12, 9, 1, 172, 2.600000000000001, 0.043319036830257715, 1.2457905317486457, 0.013015750796538711, 0.36699667711840472, 0.0056149620703092994, 0.15547065496333648, '2026-12-13 00:00:00', NULL),
	(25, 13, 9, 0, 243, 2.2999999999999994, 0.072183139405753313, 1.8498845882128081, 0.030490507480016193, 0.68218469038428564, 0.0094056359610115072, 0.13368305244006828, '2026-12-13 00:00:00', NULL),
	(26, 13, 9, 1, 243, 2.3000000000000007, 0.072183139418639561, 1.8498845887232518, 0.030490507478953797, 0.6821846903443074, 0.009405635960599415, 0.13368305241947076, '2026-12-13 00:00:00', NULL),
	(27, 14, 9, 0, 45, 2, 0.01052595479487985, 0.35232953538247175, 0.00308469697065265, 0.0637353921801111, 0.00088520334637710873, 0.0006723289965217677, '2026-12-13 00:00:00', NULL),
	(28, 14, 9, 1, 45, 2, 0.01052595479487985, 0.35232953538247175, 0.00308469697065265, 0.0637353921801111, 0.00088520334637710873, 0.0006723289965217677, '2026-12-13 00:00:00', NULL),
	(29, 15, 9, 0, 80, 2.6499999999999977, 0.072582713070527091, 1.9327979449160093, 0.019387092653718758, 0.47429377727375405, 0.004719596238165401, 0.09339162685280053, '2026-12-13 00:00:00', NULL),
	(30, 15, 9, 1, 80, 2.7000000000000006, 0.064870551724054509, 1.6896709514013573, 0.017987570664983708, 0.43077191124022657, 0.004637472158531537, 0.090826660467045323, '2026-12-13 00:00:00', NULL),
	(31, 110, 9, 0, 63, 3.0999999999999983, 0.054811755345596826, 1.7377725050854096, 0.016113790223909557, 0.42970636672651774, 0.0032449468744528785, 0.065835192896833872, '2026-12-13 00:00:00', NULL),
	(32, 110, 9, 1, 63, 3.1000000000000005, 0.054811755302939587, 1.7377725037230261, 0.016113790226587727, 0.42970636682073282, 0.0032449468743345317, 0.065835192894007369, '2026-12-13 00:00:00', NULL),
	(33, 111, 9, 0, 166, 4.6499999999999968, 0.12758395434175906, 2.6518038767463112, 0.034833749605335008, 0.8004533249867356, 0.012832299501535027, 0.30264650350585265, '2026-12-13 00:00:00', NULL),
	(34, 111, 9, 1, 166, 4.6999999999999975, 0.11449444777132818, 2.3957124761199919, 0.033938860652563789, 0.78158037050190021, 0.012814809523356957, 0.30204558216403177, '2026-12-13 00:00:00', NULL),
	(35, 112, 9, 0, 59, 2.4999999999999982, 0.082901034318581313, 2.6184438693650081, 0.017086183861017613, 0.51635755909119874, 0.0049973794588149259, 0.13154881107165933, '2026-12-13 00:00:00', NULL),
	(36, 112, 9, 1, 59, 2.5000000000000004, 0.084474799692890193, 2.6756264335099571, 0.017017223797201397, 0.51318044598614643, 0.0049685483212987104, 0.12954070493436287, '2026-12-13 00:00:00', NULL);

COMMIT;
