/*
 * Lists categories for everyone and lets the Admin and Employee roles create, edit and delete
 * them. Create and Delete go through ICategoryDal, while Edit reads and saves through the EF
 * context directly. Forms use CategoryView, which is copied field by field to and from the
 * Category entity.
 */
using ETrade.Dal.Abstract;
using ETrade.Data.Context;
using ETrade.Data.Entities;
using ETrade.Data.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace ETrade.UI.Controllers
{
    public class CategoryController : Controller
    {
        private readonly ETradeContext _etradeContext;
        private readonly ICategoryDal _categoryDal;

        public CategoryController(ETradeContext etradeContext, ICategoryDal categoryDal)
        {
            _etradeContext = etradeContext;
            _categoryDal = categoryDal;
        }
        public async Task<IActionResult> Index()
        {
            var categories = _categoryDal.GetAll();
            return View(categories);
        }

        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Create()
        {
            return View();
        }

        [Authorize(Roles = "Admin,Employee")]
        [HttpPost]
        public async Task<IActionResult> Create([Bind("Id,Name,Description")] CategoryView category)
        {
            Category newCategory = new Category()
            {
                Id = category.Id,
                Name = category.Name,
                Description = category.Description
            };
            if (ModelState.IsValid)
            {
                _categoryDal.Add(newCategory);
                return RedirectToAction("Index");
            }
            ModelState.AddModelError("Name", "İsim sadasd Boş Geçilemez.");
            ModelState.AddModelError("Description", "Açıklama asdasd Boş Geçilemez.");
            return View();
        }

        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Edit(int id)
        {
            if (_etradeContext == null)
            {
                return RedirectToAction("Error", "Home");
            }
            // FindAsync looks the category up by primary key. An unknown id goes to the Home error
            // page instead of an empty form.
            var result = await _etradeContext.Categories.FindAsync(id);
            if (result == null)
            {
                return RedirectToAction("Error", "Home");
            }
            CategoryView category = new CategoryView()
            {
                Id = result.Id,
                Name = result.Name,
                Description = result.Description
            };
            return View(category);
        }

        [Authorize(Roles = "Admin,Employee")]
        [HttpPost]
        public async Task<IActionResult> Edit([Bind("Id,Name,Description")] CategoryView category)
        {
            Category newCategory = new Category()
            {
                Id = category.Id,
                Name = category.Name,
                Description = category.Description
            };
            if (ModelState.IsValid)
            {
                ModelState.AddModelError("Name", "İsim Boş Geçilemez.");
                ModelState.AddModelError("Description", "Açıklama Boş Geçilemez.");
                // Update marks the new entity as modified under the posted Id, so SaveChangesAsync
                // writes an UPDATE for that row without loading it first.
                _etradeContext.Update(newCategory);
                await _etradeContext.SaveChangesAsync();
                return RedirectToAction("Index");
            }
            return View();
        }

        [Authorize(Roles = "Admin,Employee")]
        public async Task<IActionResult> Delete(int id)
        {
            if (_etradeContext == null)
            {
                return RedirectToAction("Error", "Home");
            }
            // Deletion is by id through the data layer, with no existence check in this method.
            _categoryDal.Delete(id);
            return RedirectToAction("Index");
        }
    }
}
