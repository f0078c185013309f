/*
 * Checks three small helpers: the eight-digit generator, the MyDateSorter name comparison and the
 * License code check.
 */
using DalviTec.Domain;
using DalviTec.Units;
using PellaVio.Units;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace DalviTec.Tests
{
    public class UnitTests
    {
        [Fact]
        public void Get8DigitsIsEightDigits()
        {
            Assert.Matches(new Regex("^[0-9]{8}$"), sysPubComm.Get8Digits());
        }

        [Fact]
        public void MyDateSorterOrdersNumbersByValueAndShorterFirst()
        {
            // The expected order compares digit runs by value (page2 before page10) and puts a
            // shorter name before a longer one with the same start (a1 before a1b).
            List<string> names = new List<string> { "page10", "a1b", "page2", "a1", "scan20261213101500", "scan20261213093000" };
            names.Sort(new MyDateSorter().Compare);
            Assert.Equal(new[] { "a1", "a1b", "page2", "page10", "scan20261213093000", "scan20261213101500" }, names);
        }

        [Fact]
        public void LicenseCheckFailsWithoutAStoredCodeAndWithAWrongOne()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "License.dat");
            // Deleting License.dat first means checkCode starts with no stored code; the finally
            // block deletes the written file so later runs begin the same way.
            File.Delete(file);
            License li = new License();
            Assert.False(li.checkCode());
            Assert.False(li.register("0000-0000-0000-0000-0000"));
            File.WriteAllText(file, "0000-0000-0000-0000-0000");
            try
            {
                Assert.False(li.checkCode());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
