/*
 * Declares an internal class with only an empty constructor, holding no state or behaviour.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using RestSharp;
using WpfReport.Model;

namespace WpfReport.ViewModel
{
    internal class CustomerView
    {
        public CustomerView() { }
    }
}
