/*
 * Declares a record of an email address, an order code and a Guid.
 */
using System;

namespace Model
{
    public class EmailTemplates
    {
        public string Email { get; set; }
        public Guid Guid { get; set; }
        public string OrderCode { get; set; }
    }
}
