/*
 * Entity row for the Users table: integer Id, MAC, email, description, demo flag and an optional
 * demo start.
 */
using System;

namespace easyMAP.Context
{
    public class Users
    {
        public int Id { get; set; }
        public string Mac { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public bool IsDemo { get; set; }
        public DateTime? DemoStartDate { get; set; }
    }
}
