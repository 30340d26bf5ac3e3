/*
 * Entity Framework context over the connection string named easymapdbEntities, exposing the Users
 * table.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace easyMAP.Context
{
    public class easymapdbEntities : DbContext
    {
        public easymapdbEntities()
            : base("name=easymapdbEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here blocks Code First model building, so the model must come from the
            // metadata named in that connection string.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Users> Users { get; set; }
    }
}
