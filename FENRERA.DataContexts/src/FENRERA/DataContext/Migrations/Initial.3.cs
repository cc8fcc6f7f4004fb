/*
 * Builds the first schema of the fueling data in three steps: fourteen tables, then indexes on six
 * relation columns, then six foreign keys that tie plannings and tasks to vehicles and fuel types.
 * The foreign keys come last because FuelingPlannings is created before the FleetVehicles table it
 * points at. Down reverses the order, dropping constraints, then indexes, then tables, so no drop
 * hits an object that something else still depends on.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

namespace FENRERA.DataContext.Migrations
{
    /// <inheritdoc />
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <inheritdoc />
        public override void Up()
        {
            // Motorcycle_Id is nullable and becomes a foreign key to dbo.FleetVehicles below, so a
            // planning may have no vehicle. The GPS coordinates are nullable doubles, so an
            // unknown position is stored as null rather than 0.
            CreateTable(
                "dbo.FuelingPlannings",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Motorcycle_Id = c.Int(),
                    GpsLatitude = c.Double(),
                    GpsLongitude = c.Double(),
                    ReservedKilometersByManager = c.Int(nullable: false),
                    FuelTypeId = c.Int(nullable: false),
                    FuelQuantity = c.Double(nullable: false),
                    TankThresholdPct = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.Id);

            // Repeats the planning columns and adds two required state strings. Motorcycle_Id and
            // FuelingPlanning_Id are nullable and become foreign keys to FleetVehicles and
            // FuelingPlannings below.
            CreateTable(
                "dbo.FuelingTaskK",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Motorcycle_Id = c.Int(),
                    FuelingPlanning_Id = c.Int(),
                    GpsLatitude = c.Double(),
                    GpsLongitude = c.Double(),
                    ReservedKilometersByManager = c.Int(nullable: false),
                    FuelTypeId = c.Int(nullable: false),
                    FuelQuantity = c.Double(nullable: false),
                    TankThresholdPct = c.Int(nullable: false),
                    TaskKState = c.String(nullable: false, maxLength: 4000),
                    UploadStatus = c.String(nullable: false, maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            // FuelingPlanning_Id, Motorcycle_Id and Fuel_Id are nullable and get indexes and
            // foreign keys below. DoneByAssistantMobileAppUserId is required but stays a plain
            // integer with no constraint.
            CreateTable(
                "dbo.FuelingTask",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    DoneByAssistantMobileAppUserId = c.Int(nullable: false),
                    EventDate = c.DateTime(),
                    ReservedKilometersByManager = c.Int(nullable: false),
                    FuelingQuantity = c.Double(),
                    FuelingPlanning_Id = c.Int(),
                    Motorcycle_Id = c.Int(),
                    Fuel_Id = c.Int(),
                })
                .PrimaryKey(t => t.Id);

            // Every price and mark-up is a required double, and only Description may be null.
            // maxLength 4000 caps each string at 4000 characters.
            CreateTable(
                "dbo.FuelTypes",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    FuelName = c.String(nullable: false, maxLength: 4000),
                    SupplierName = c.String(nullable: false, maxLength: 4000),
                    Description = c.String(maxLength: 4000),
                    PriceLiter = c.Double(nullable: false),
                    LimitPrice = c.Double(nullable: false),
                    MarkUpLaborPercentage = c.Double(nullable: false),
                    MarkUpCampaign1Percentage = c.Double(nullable: false),
                    MarkUpCampaign2Percentage = c.Double(nullable: false),
                    MarkUpCampaign3Percentage = c.Double(nullable: false),
                    MarkUpTelephoneDatBasePercentage = c.Double(nullable: false),
                    MarkUpCms = c.Double(nullable: false),
                    MarkUpCurrency = c.Double(nullable: false),
                    MarkUpCar = c.Double(nullable: false),
                    MarkUpWater = c.Double(nullable: false),
                    FuelCategory = c.Int(nullable: false),
                    Fee = c.Double(nullable: false),
                    IsEnabled = c.Boolean(nullable: false),
                    IsPremium = c.Boolean(nullable: false),
                })
                .PrimaryKey(t => t.Id);

            // FuelTypeId is required but gets no foreign key in this migration, so the schema does
            // not check it against dbo.FuelTypes.
            CreateTable(
                "dbo.MotorcycleModels",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    TankCapacity = c.Double(nullable: false),
                    FuelTypeId = c.Int(nullable: false),
                    ConsumptionPer100Km = c.Double(nullable: false),
                    Weight = c.Double(nullable: false),
                    MaxSpeed = c.Double(nullable: false),
                    ModelName = c.String(maxLength: 4000),
                    EngineDisplacement = c.Int(nullable: false),
                    IsElectric = c.Boolean(nullable: false),
                    IsEnabled = c.Boolean(nullable: false),
                })
                .PrimaryKey(t => t.Id);

            // No table here has a foreign key to dbo.AssistantGroups, and FleetVehicles.Group_Id
            // is a plain nullable integer.
            CreateTable(
                "dbo.AssistantGroups",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    MaxMembers = c.Int(nullable: false),
                    Name = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            // UserType, AccessLevel and Status are required integers, so every user row must carry
            // a code for all three.
            CreateTable(
                "dbo.MobileAppUsers",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    UserType = c.Int(nullable: false),
                    AccessLevel = c.Int(nullable: false),
                    Status = c.Int(nullable: false),
                    Login = c.String(maxLength: 4000),
                    DisplayName = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            CreateTable(
                "dbo.Brands",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Name = c.String(maxLength: 4000),
                    Description = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            // None of these four id columns gets an index or foreign key here. MobileAppUserId and
            // ZoneId are required, and the other two may be null.
            CreateTable(
                "dbo.AssistantAssignments",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    MobileAppUserId = c.Int(nullable: false),
                    ZoneId = c.Int(nullable: false),
                    Motorcycle_Id = c.Int(),
                    FuelingPlanning_Id = c.Int(),
                })
                .PrimaryKey(t => t.Id);

            // This is the target of three foreign keys below. ModelId, BrandId, Zone_Id and
            // Group_Id are nullable and unconstrained, so a vehicle can exist without a model,
            // brand, zone or group. TankCapacity and ReservedKilometers are required, while fuel
            // level and mileage may be null.
            CreateTable(
                "dbo.FleetVehicles",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    LicensePlate = c.String(maxLength: 4000),
                    Notes = c.String(maxLength: 4000),
                    ModelId = c.Int(),
                    BrandId = c.Int(),
                    GpsLatitude = c.Double(),
                    GpsLongitude = c.Double(),
                    TankCapacity = c.Double(nullable: false),
                    CurrentFuelLevel = c.Double(),
                    Mileage = c.Double(),
                    ReservedKilometers = c.Int(nullable: false),
                    State = c.Int(nullable: false),
                    Zone_Id = c.Int(),
                    Group_Id = c.Int(),
                })
                .PrimaryKey(t => t.Id);

            // No constraint in this migration refers to dbo.Zones, dbo.Cities or dbo.Suppliers.
            CreateTable(
                "dbo.Zones",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Name = c.String(maxLength: 4000),
                    Description = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            CreateTable(
                "dbo.Cities",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Name = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            CreateTable(
                "dbo.Suppliers",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Name = c.String(maxLength: 4000),
                })
                .PrimaryKey(t => t.Id);

            // ThresholdPct is a required integer, and the schema sets no range on it.
            CreateTable(
                "dbo.FuelingThresholds",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    ThresholdPct = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.Id);


            // Each index sits on a column that gets a foreign key below, so joins and the checks
            // made when a parent row is deleted can use it.
            CreateIndex("dbo.FuelingPlannings", "Motorcycle_Id");
            CreateIndex("dbo.FuelingTaskK", "Motorcycle_Id");
            CreateIndex("dbo.FuelingTaskK", "FuelingPlanning_Id");
            CreateIndex("dbo.FuelingTask", "FuelingPlanning_Id");
            CreateIndex("dbo.FuelingTask", "Motorcycle_Id");
            CreateIndex("dbo.FuelingTask", "Fuel_Id");

            // None of these foreign keys cascades, so deleting a vehicle, planning or fuel type
            // that is still referenced fails.
            AddForeignKey("dbo.FuelingPlannings", "Motorcycle_Id", "dbo.FleetVehicles", "Id");
            AddForeignKey("dbo.FuelingTaskK", "Motorcycle_Id", "dbo.FleetVehicles", "Id");
            AddForeignKey("dbo.FuelingTaskK", "FuelingPlanning_Id", "dbo.FuelingPlannings", "Id");
            AddForeignKey("dbo.FuelingTask", "FuelingPlanning_Id", "dbo.FuelingPlannings", "Id");
            AddForeignKey("dbo.FuelingTask", "Motorcycle_Id", "dbo.FleetVehicles", "Id");
            AddForeignKey("dbo.FuelingTask", "Fuel_Id", "dbo.FuelTypes", "Id");
        }

        /// <inheritdoc />
        public override void Down()
        {
            // Constraints go first, because FleetVehicles, FuelingPlannings and FuelTypes cannot
            // be dropped while a foreign key still points at them.
            DropForeignKey("dbo.FuelingTask", "Fuel_Id", "dbo.FuelTypes");
            DropForeignKey("dbo.FuelingTask", "Motorcycle_Id", "dbo.FleetVehicles");
            DropForeignKey("dbo.FuelingTask", "FuelingPlanning_Id", "dbo.FuelingPlannings");
            DropForeignKey("dbo.FuelingTaskK", "FuelingPlanning_Id", "dbo.FuelingPlannings");
            DropForeignKey("dbo.FuelingTaskK", "Motorcycle_Id", "dbo.FleetVehicles");
            DropForeignKey("dbo.FuelingPlannings", "Motorcycle_Id", "dbo.FleetVehicles");
            // Indexes are named after their columns, so these column arrays must match the
            // CreateIndex calls in Up.
            DropIndex("dbo.FuelingTask", new[] { "Fuel_Id" });
            DropIndex("dbo.FuelingTask", new[] { "Motorcycle_Id" });
            DropIndex("dbo.FuelingTask", new[] { "FuelingPlanning_Id" });
            DropIndex("dbo.FuelingTaskK", new[] { "FuelingPlanning_Id" });
            DropIndex("dbo.FuelingTaskK", new[] { "Motorcycle_Id" });
            DropIndex("dbo.FuelingPlannings", new[] { "Motorcycle_Id" });
            // With every constraint gone, the tables can be dropped in any order; this order is
            // the reverse of creation.
            DropTable("dbo.FuelingThresholds");
            DropTable("dbo.Suppliers");
            DropTable("dbo.Cities");
            DropTable("dbo.Zones");
            DropTable("dbo.FleetVehicles");
            DropTable("dbo.AssistantAssignments");
            DropTable("dbo.Brands");
            DropTable("dbo.MobileAppUsers");
            DropTable("dbo.AssistantGroups");
            DropTable("dbo.MotorcycleModels");
            DropTable("dbo.FuelTypes");
            DropTable("dbo.FuelingTask");
            DropTable("dbo.FuelingTaskK");
            DropTable("dbo.FuelingPlannings");
        }
    }
}
