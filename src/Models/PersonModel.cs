/*
 * Defines the person data that the controller keeps per session. A base Person has validated name
 * fields and a nullable code, and Employed and Customer extend it, while a view model wraps a list
 * of people. A static constructor builds the shared seed list that sessions copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel.DataAnnotations;
using MVCControlsToolkit.DataAnnotations;

namespace MvcApplication1.Models
{
    public class PersonViewModel
    {
        public List<Person> AllPersons { get; set; }
    }

    public class Person
    {
        public static List<Person> InitialPersons { get; set; }
        /// <summary>
        /// Runs once per application domain, so every session's copied list starts out holding
        /// these same seed objects. Codes 1 to 5 are spread across both subclasses rather than kept
        /// in list order.
        /// </summary>
        static Person()
        {
            InitialPersons = new List<Person>
            {
                new Customer { Code = 4, Name = "Elio", SurName = "Rossi", ContactId = 1 },
                new Customer { Code = 5, Name = "Anna", SurName = "Barbera", ContactId = 2},
                new Employed { Code = 1, Name = "John", SurName = "Smith", Department = "Marketing" },
                new Employed { Code = 2, Name = "Luca", SurName = "Fenralio", Department = "Development" },
                new Employed { Code = 3, Name = "Mario", SurName = "Esposito", Department = "Marketing" }
            };
        }

        public static List<Employed> ExtractEmployed(IEnumerable<Person> persons)
        {
            // Keeps only Employed items, in input order, and drops Customers, so the seed list
            // yields three.
            return persons.Where(x => x is Employed).Select(x => x as Employed).ToList();                
        }


        [Format(NullDisplayText = "no name")]
        [Required]
        [StringLength(30)]
        public string Name { get; set; }

        [Format(NullDisplayText = "no Surname")]
        [Required]
        [StringLength(80)]
        public string SurName { get; set; }

        public int? Code { get; set; }
    }
    public class Employed : Person
    {
        [StringLength(50)]
        [Format(NullDisplayText = "no department")]
        [Required()]
        public string Department { get; set; }

    }

    public class Customer : Person
    {
        [Format(NullDisplayText = "no contact")]
        public int? ContactId { get; set; }
    }


}
