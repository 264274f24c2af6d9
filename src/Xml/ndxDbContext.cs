/*
 * Entity Framework context whose NerdDoros set stores nerdDoroData readings.
 */
using System.Data.Entity;

namespace ndXml
{
    public class nerdDoro : DbContext
    {
        public DbSet<nerdDoroData> NerdDoros { get; set; }
    }
}
