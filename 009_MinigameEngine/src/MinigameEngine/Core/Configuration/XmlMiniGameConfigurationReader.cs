/*
 * Reads a minigame definition from an XML stream into configuration objects. The document is
 * loaded once in the constructor. Read walks the root's Rounds/Round elements and, for each round,
 * collects its attributes, its Execute and Parameters nodes, and its Component entries with their
 * optional Template, PlaceHolder and Creation children. It then combines the rounds with the
 * root-level template configuration and the root's name attribute. Dispose releases the loaded
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evtero;

using MinigameEngine.Core.Helpers;
using MinigameEngine.Infrastructure.Configuration;

namespace MinigameEngine.Core.Configuration
{
    public class XmlMiniGameConfigurationReader : IMiniGameConfigurationReader
    {
        private readonly Xml xDocument;
        public XmlMiniGameConfigurationReader(System.IO.Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // Read works only on the document loaded here.
            xDocument = Xml.Load(stream);
        }
        public MiniGameConfiguration Read()
        {
            var rounds = xDocument.Root.Elements("Rounds").Elements("Round").ToArray();
            // SingleOrDefault gives null when no Execute element exists and throws when there is
            // more than one; the same holds for Parameters below.
            XmlNode templateElement = xDocument.Root.Elements("Templates").Elements("Execute").SingleOrDefault();
            XmlNode templateParameters = xDocument.Root.Elements("Templates").Elements("Parameters").SingleOrDefault();
            var templateConfiguration = new TemplateConfiguration(templateElement, templateParameters);

            var roundsConfiguration = new List<RoundConfiguration>(rounds.Count());
            foreach (XmlNode round in rounds)
            {
                string name = GetAttributeValue(round, "name");
                string type = GetAttributeValue(round, "type");
                // A round without a jump attribute defaults to true. Present values go through
                // bool.Parse, which accepts true or false in any letter case and throws on
                // anything else.
                bool jump = GetBoolAttributeValue(round, "jump", true);

                string scene = GetAttributeValue(round, "scene");
                string sceneAlign = GetAttributeValue(round, "sceneAlign");
                string returnState = GetAttributeValue(round, "return");
                string dimPercent = GetAttributeValue(round, "dimPercent");

                var components = new List<ComponentConfiguration>();
                // Descendants searches at any depth, so a nested Components element is also found,
                // and more than one throws.
                var componentsElement = round.Descendants("Components").SingleOrDefault();
                if (componentsElement != null)
                {
                    foreach (XmlNode component in componentsElement.Descendants("Component"))
                    {
                        XmlNode template = component.Descendants("Template").SingleOrDefault();
                        XmlNode placeHolder = component.Descendants("PlaceHolder").SingleOrDefault();
                        XmlNode creation = component.Descendants("Creation").SingleOrDefault();

                        // Template, PlaceHolder and Creation are each optional; an absent child
                        // passes null into the component configuration.
                        var btn = template != null
                                     ? new ComponentTemplateConfiguration(GetAttributeValue(template, "value"),
                                                                    GetIntAttributeValue(template, "count"),
                                                                    GetAttributeValue(template, "sourceScene"))
                                     : null;

                        var ph = placeHolder != null
                                     ? new ComponentTemplateConfiguration(GetAttributeValue(placeHolder, "value"),
                                                                           GetIntAttributeValue(placeHolder, "count"),
                                                                           GetAttributeValue(placeHolder, "sourceScene"))
                                     : null;

                        var cr = creation != null
                                     ? new ComponentCreateConfiguration(GetAttributeValue(creation, "sourceScene"),
                                                             GetAttributeValue(creation, "sourceId"),
                                                             GetAttributeValue(creation, "template"))
                                     : null;

                        // Type, behaviour and sendValue are passed as raw strings;
                        // ComponentConfiguration interprets them.
                        components.Add(new ComponentConfiguration(
                            GetAttributeValue(component, "type"),
                            GetAttributeValue(component, "behaviour"),
                            btn,
                            GetAttributeValue(component, "sendValue"),
                            GetAttributeValue(component, "name"),
                            cr,
                            ph,
                            GetIntAttributeValue(component, "interval")));
                    }
                }

                // The search covers every descendant of the round, so an Execute or Parameters
                // element inside Components would also match.
                var xExecute = round.Descendants("Execute").SingleOrDefault();
                var xParameters = round.Descendants("Parameters").SingleOrDefault();

                var conf = new RoundConfiguration(name,
                                                    type,
                                                    scene,
                                                    sceneAlign,
                                                    jump,
                                                    xExecute,
                                                    xParameters,
                                                    dimPercent,
                                                    components,
                                                    returnState);
                roundsConfiguration.Add(conf);
            }

            // The minigame name comes from the root element's name attribute.
            string nameAttr = GetAttributeValue(xDocument.Root, "name");

            return new MiniGameConfiguration(nameAttr, roundsConfiguration, templateConfiguration);
        }

        private static int GetIntAttributeValue(XmlNode element, string name)
        {
            // Convert.ToInt32 returns 0 for a null string, so an attribute that yields null reads
            // as 0. Non-numeric text throws FormatException.
            return Convert.ToInt32(GetAttributeValue(element, name));
        }

        private static string GetAttributeValue(XmlNode element, string name)
        {
            return element.Attribute(name);
        }

        private static bool GetBoolAttributeValue(XmlNode element, string name, bool defaultValue)
        {
            // A null attribute value selects the supplied default.
            string boolVal = element.Attribute(name);
            return boolVal == null ? defaultValue : bool.Parse(boolVal);
        }

        public void Dispose()
        {
            xDocument.Dispose();
        }
    }
}
