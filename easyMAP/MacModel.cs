/*
 * Plain record holding an id, a Mac string, an email, a description, a demo flag and an optional
 * demo start date; it has no logic.
 */
using System;
using NLog;
using System.ComponentModel;
using System.Windows;

namespace easyMAP
{
    public class MacModel
    {
        public int Id { get; set; }
        public string Mac { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public bool IsDemo { get; set; }
        public DateTime? DemoStartDate { get; set; }
    }
}
