/*
 * Declares creating a Person from a URL through a driver; Allocine is the only adder type listed.
 */
using Common.SharedObject.Persons;
using OpenQA.Selenium;

namespace CineBot.Parser.Builders
{
    public enum PersonAdderType
    {
        Allocine
    }

    public interface IPersonAdder
    {
        Person AddNewPerson(IWebDriver driver, string url);
    }
}
