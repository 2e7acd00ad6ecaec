/*
 * Maps a field name to the fixed set of allowed key and display-value pairs for that field, so a
 * caller can fill a choice list or check a code against it. The indexer is the only entry point,
 * and each lookup builds new ListItemValue objects. ListItemValue compares by Key only, so entries
 * with the same Key from different calls are equal.
 */
using System;
using System.Collections.Generic;


namespace CSharpExample.Lists
{
    /// <summary>
    /// Holds no state, so every instance returns the same lists.
    /// </summary>
    public class AllLists
    {
        /// <summary>
        /// Lookup is by exact, case-sensitive field name: "ExCode" matches, but "excode" gets the
        /// empty list.
        /// </summary>
        public List<ListItemValue> this[string fieldName]
        {
            get
            {
                // A null fieldName matches no case label, so it also reaches the empty list rather
                // than throwing.
                switch (fieldName)
                {
                    case "ExCode":
                        // A new list is built on every call, so a caller that adds or removes
                        // items changes only its own copy.
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "M", Value = "ОАО Московская биржа"},
                            new ListItemValue {Key = "S", Value = "ЗАО Фондовая биржа ММВБ"}
                        };
                    case "Type":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "S", Value = "Продажа"},
                            new ListItemValue {Key = "P", Value = "Покупка"}
                        };
                    case "InName":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "P", Value = "От своего имени"},
                            new ListItemValue {Key = "A", Value = "От имени клиента"}
                        };
                    case "OnAccount":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "A", Value = "За счет клиента"},
                            new ListItemValue {Key = "P", Value = "За свой счет"},
                            new ListItemValue {Key = "T", Value = "За счет средств в доверительном управлении"}
                        };
                    // Keys equal their display values here; SettlCurrency below has the same set
                    // without PCT.
                    case "Currency":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "RUR", Value = "RUR"},
                            new ListItemValue {Key = "EUR", Value = "EUR"},
                            new ListItemValue {Key = "PCT", Value = "PCT"},
                            new ListItemValue {Key = "USD", Value = "USD"}
                        };
                    case "SettlCurrency":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "RUR", Value = "RUR"},
                            new ListItemValue {Key = "EUR", Value = "EUR"},
                            new ListItemValue {Key = "USD", Value = "USD"}
                        };
                    case "Block":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "0",
                                Value = "кол-во цб составляет менее 5% одного вида цб эмитента"},
                            new ListItemValue {Key = "1",
                                Value = "кол-во цб составляет 5 и более % одного вида цб эмитента"}
                        };
                    // Keys "1" to "3" order the settlement periods from shortest to longest.
                    case "Settle":
                        return new List<ListItemValue>
                        {
                            new ListItemValue {Key = "1", Value = "<6 календ. дней с даты заключения"},
                            new ListItemValue {Key = "2", Value = "6...30 календ. дней с даты заключения"},
                            new ListItemValue {Key = "3", Value = ">30 календ. дней с даты заключения"}
                        };
                }

                // Unknown names give an empty list instead of null, so callers can enumerate the
                // result without a null check.
                return new List<ListItemValue> { };
            }
        }
    }
}
