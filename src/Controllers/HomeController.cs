/*
 * Serves the storefront pages: the home page, the product list with optional category filtering,
 * product details and the error page. Index and List show only products flagged both approved and
 * home.
 */
using ETrade.Dal.Abstract;
using ETrade.UI.Models;
using ETrade.Data.Entities;
using Microsoft.AspNetCore.Mvc;
using System.Diagnostics;

namespace ETrade.UI.Controllers;

public class HomeController : Controller
{
    private readonly ILogger<HomeController> _logger;
    private readonly ICategoryDal _categoryDal;
    private readonly IProductDal _productDal;

    public HomeController(ILogger<HomeController> logger, ICategoryDal categoryDal, IProductDal productDal)
    {
        _logger = logger;
        _categoryDal = categoryDal;
        _productDal = productDal;
    }

    public IActionResult Index()
    {
        var products = _productDal.GetAll(x=>x.IsHome && x.IsApproved);
        return View(products);
    }

    public IActionResult List(int? id)
    {
        var products = _productDal.GetAll(x=>x.IsApproved && x.IsHome);
        var categories = _categoryDal.GetAll();
        
        // The category filter runs in memory on the list already fetched. A null id keeps all
        // products, and id 3 keeps only those with CategoryId 3.
        if (id != null)
        {
            products = products.Where(x=>x.CategoryId == id).ToList();
        }

        ViewModel viewModel = new ViewModel()
        {
            Products = products,
            Categories = categories
        };
        return View(viewModel);
    }

    public IActionResult Details(int id)
    {
        var product = _productDal.Get(id);
        return View(product);
    }

    public IActionResult Privacy()
    {
        return View();
    }

    [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
    public IActionResult Error()
    {
        // Uses the id of the current diagnostic activity when there is one, and otherwise falls
        // back to the request's trace identifier.
        return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
    }
}
