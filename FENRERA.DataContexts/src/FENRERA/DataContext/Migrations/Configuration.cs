// Ignore Spelling: FENRERA DB

namespace FENRERA.DataContext.Migrations {
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<FENRERA.DataContexts.FENRERA_DB> {
        public Configuration() {
            // Model changes need an explicit migration; otherwise updating the database throws
            // rather than altering the schema.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// Empty, so migrating never adds rows.
        /// </summary>
        protected override void Seed(FENRERA.DataContexts.FENRERA_DB context) {
            //  This method will be called after migrating to the latest version.

            //  You can use the DbSet<T>.AddOrUpdate() helper extension method
            //  to avoid creating duplicate seed data.
        }
    }
}
