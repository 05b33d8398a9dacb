using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MvcApplication1.Models;
using System.Web.Routing;


namespace MvcApplication1.Controllers
{
    public class PersonController : Controller
    {
        public ActionResult Index()
        {
            return View(new PersonViewModel() { AllPersons = Persons() });
        }

        List<Person> Persons()
        {
            // The list lives per session, so each user edits a separate copy; it is rebuilt only
            // when the session holds no list.
            List<Person> lp = Session["persons"] as List<Person>;
            if (lp == null)
            {
                lp = Seed();
            }
            return lp;
        }

        List<Person> Seed()
        {
            // Each session gets its own copy of the seeded list.
            List<Person> lp = new List<Person>(Person.InitialPersons);
            Session["persons"] = lp;
            // The next code starts after the highest seeded code, so with the five seeded
            // people the first new person gets 6.
            Session["PersonNextCode"] = lp.Max(p => p.Code) + 1;
            return lp;
        }

        [HttpPost]
        public ActionResult Index(PersonViewModel vm)
        {
            if (ModelState.IsValid)
            {
                // Clearing valid state makes the view render the values in vm, including newly
                // assigned codes, instead of the posted form values.
                ModelState.Clear();
            }
            if (vm == null)
            {
                vm = new PersonViewModel();
            }
            if (vm.AllPersons == null)
            {
                // A post with no list resets to a copy of the seeded data and restarts numbering
                // after its highest code.
                vm.AllPersons = Seed();
            }
            else
            {
                // Without a counter in the session (expired, or no GET yet), numbering continues
                // after the highest posted code.
                int code = (int?) Session["PersonNextCode"] ?? vm.AllPersons.Max(p => p.Code ?? 0) + 1;
                foreach (var p in vm.AllPersons)
                {
                    // Only people without a code are numbered, in list order; two new people with
                    // the counter at 6 get 6 and 7.
                    if (!p.Code.HasValue)
                    {
                        p.Code = code;
                        code++;
                    }
                }
                Session["PersonNextCode"] = code;
                Session["persons"] = vm.AllPersons;
            }

            return View(vm);
        }

        //
        // GET: /Person/Details/5

        public ActionResult Details(int id)
        {
            return Show(id);
        }

        ActionResult Show(int id)
        {
            Person p = Persons().Find(x => x.Code == id);
            return p == null ? (ActionResult) HttpNotFound() : View(p);
        }

        //
        // GET: /Person/Create

        public ActionResult Create()
        {
            return View();
        } 

        //
        // POST: /Person/Create

        [HttpPost]
        public ActionResult Create(FormCollection collection)
        {
            try
            {
                List<Person> lp = Persons();
                Person p = collection["Kind"] == "Customer" ? (Person) new Customer() : new Employed();
                UpdateModel(p, collection);
                p.Code = (int) Session["PersonNextCode"];
                Session["PersonNextCode"] = p.Code + 1;
                lp.Add(p);
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
        
        //
        // GET: /Person/Edit/5
 
        public ActionResult Edit(int id)
        {
            return Show(id);
        }

        //
        // POST: /Person/Edit/5

        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            // The form binds into a new object, so a seeded person is never changed in place.
            List<Person> lp = Persons();
            int i = lp.FindIndex(x => x.Code == id);
            if (i < 0)
                return HttpNotFound();
            Person p = (Person) Activator.CreateInstance(lp[i].GetType());
            try
            {
                UpdateModel(p, collection);
                p.Code = id;
                lp[i] = p;
                return RedirectToAction("Index");
            }
            catch
            {
                return View(p);
            }
        }

        //
        // GET: /Person/Delete/5
 
        public ActionResult Delete(int id)
        {
            return Show(id);
        }

        //
        // POST: /Person/Delete/5

        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                if (Persons().RemoveAll(x => x.Code == id) == 0)
                    return HttpNotFound();
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
}
