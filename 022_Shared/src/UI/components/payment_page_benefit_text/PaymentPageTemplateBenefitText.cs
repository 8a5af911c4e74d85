/*
 * Binds the payment page benefit-text scene object to typed node fields and exposes the text of
 * each node as a read-only string. After the base constructor receives the root node and content
 * manager, InitializeComponents resolves nodes by id in three tiers. First come three line
 * containers from the scene object, then each container's line text node and its "texts" group,
 * then the individual text nodes inside each group. This class assigns the fields only in that
 * step, so every getter and property depends on it having run first. Callers get the three line
 * nodes themselves from GetLine0, GetLine1 and GetLine2, and get strings for the other nodes
 * through properties that pass the node to TextHelpers.GetVisualText on each read.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace PaymentPageTemplate.View.Benefits
{
    /// <summary>
    /// The attribute ties the class to the scene object at PaymentPageTemplate/BenefitText.object,
    /// built with ScreenConstructor.SharedCM in the V3 scene format. The ids searched in
    /// InitializeComponents are ids inside that object, so renaming a node there means renaming the
    /// matching string here too.
    /// </summary>
    [SceneResource("PaymentPageTemplate/BenefitText.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class PaymentPageTemplateBenefitText : UIControlV3, IPaymentPageTemplateBenefitText
    {
        // nodes
        public ControlNode                _line2_;
        /// <summary>
        /// Line containers, one per row. Each holds that row's line text node and its "texts"
        /// group, and is the search root for both.
        /// </summary>
        public ControlNode                _line1_;
        public ControlNode                _line0_;
        /// <summary>
        /// Line text nodes found directly under each container; these are the nodes that GetLine0,
        /// GetLine1 and GetLine2 hand out.
        /// </summary>
        public BitmapTextNode             _line2;
        public BitmapTextNode             _line1;
        public BitmapTextNode             _line0;
        /// <summary>
        /// Each row's "texts" group. All three share the id "texts", so each one is found from its
        /// own line container rather than from the scene object.
        /// </summary>
        public ControlNode                _line2_texts;
        public ControlNode                _line1_texts;
        public ControlNode                _line0_texts;
        /// <summary>
        /// The four text nodes in row two's group. Field names follow the node ids with a leading
        /// underscore; for example, id "line2_StampIt_Middle" lands in _line2_StampIt_Middle.
        /// </summary>
        public BitmapTextNode             _line2_Shiny_Cards_Middle;
        public BitmapTextNode             _line2_Shiny_Card_Middle;
        public BitmapTextNode             _line2_StampIt_Middle;
        public BitmapTextNode             _line2_CollectAll_Middle;
        /// <summary>
        /// The thirty-eight text nodes in row one's group. Singular and plural names such as Hint
        /// and Hints, or Ticket and Tickets, are separate nodes. The SlotoCards entries cover
        /// Stars1 to Stars5 in both Middle and Big, ten nodes in all.
        /// </summary>
        public BitmapTextNode             _line1_SlotoBucks;
        public BitmapTextNode             _line1_Bucks;
        public BitmapTextNode             _line1_HiddenObjectTimeBoostersShort;
        public BitmapTextNode             _line1_HiddenObjectTimeBoosterShort;
        public BitmapTextNode             _line1_HiddenObjectTimeBoosters;
        public BitmapTextNode             _line1_HiddenObjectTimeBooster;
        public BitmapTextNode             _line1_HiddenObject_Hints;
        public BitmapTextNode             _line1_HiddenObject_Hint;
        public BitmapTextNode             _line1_TwoHrPower_Middle;
        public BitmapTextNode             _line1_TwoHrPower_Big;
        public BitmapTextNode             _line1_TrsPoints_Middle;
        public BitmapTextNode             _line1_TrsPoints_Big;
        public BitmapTextNode             _line1_TrsPoints_amount;
        public BitmapTextNode             _line1_GoldenStamp;
        public BitmapTextNode             _line1_StampIt;
        public BitmapTextNode             _line1_SnakesDiceRoll_Middle;
        public BitmapTextNode             _line1_SnakesDiceRoll_Big;
        public BitmapTextNode             _line1_SlotoClubPoints_Middle;
        public BitmapTextNode             _line1_SlotoClubPoints_Big;
        public BitmapTextNode             _line1_SlotoCards_Middle_Stars5;
        public BitmapTextNode             _line1_SlotoCards_Middle_Stars4;
        public BitmapTextNode             _line1_SlotoCards_Middle_Stars3;
        public BitmapTextNode             _line1_SlotoCards_Middle_Stars2;
        public BitmapTextNode             _line1_SlotoCards_Middle_Stars1;
        public BitmapTextNode             _line1_SlotoCards_Big_Stars5;
        public BitmapTextNode             _line1_SlotoCards_Big_Stars4;
        public BitmapTextNode             _line1_SlotoCards_Big_Stars3;
        public BitmapTextNode             _line1_SlotoCards_Big_Stars2;
        public BitmapTextNode             _line1_SlotoCards_Big_Stars1;
        public BitmapTextNode             _line1_Leprechaun_Benefit;
        public BitmapTextNode             _line1_GiftCard;
        public BitmapTextNode             _line1_ShinyCard;
        public BitmapTextNode             _line1_ShinyCards;
        public BitmapTextNode             _line1_X_blastExtraPicks_Picks;
        public BitmapTextNode             _line1_X_blastExtraPicks_Pick;
        public BitmapTextNode             _line1_DoorsTickets_Tickets;
        public BitmapTextNode             _line1_DoorsTickets_Ticket;
        public BitmapTextNode             _line1_CollectAll;
        /// <summary>
        /// The nineteen text nodes in row zero's group, all found from _line0_texts.
        /// </summary>
        public BitmapTextNode             _line0_SlotoBucks_Amount;
        public BitmapTextNode             _line0_Sloto;
        public BitmapTextNode             _line0_HiddenObject_amount;
        public BitmapTextNode             _line0_TwoHrPower_Middle;
        public BitmapTextNode             _line0_TwoHrPower_Big;
        public BitmapTextNode             _line0_GoldenStamp;
        public BitmapTextNode             _line0_StampIt;
        public BitmapTextNode             _line0_SnakesDiceRoll_Middle;
        public BitmapTextNode             _line0_SnakesDiceRoll_Big;
        public BitmapTextNode             _line0_SlotoClubPoints_pointscount;
        public BitmapTextNode             _line0_SlotoCards_Middle;
        public BitmapTextNode             _line0_SlotoCards_Big;
        public BitmapTextNode             _line0_ShinyCards_Big;
        public BitmapTextNode             _line0_HeroPack_Big;
        public BitmapTextNode             _line0_Leprechaun_Benefit;
        public BitmapTextNode             _line0_GiftCard;
        public BitmapTextNode             _line0_X_blastExtraPicks_Extra;
        public BitmapTextNode             _line0_DoorsTickets_TicketsAmount;
        public BitmapTextNode             _line0_CollectAll;
        /// <summary>
        /// Passes the root node and content manager to the base and does nothing else. No node is
        /// resolved here, so every field is still null when the constructor returns.
        /// </summary>
        public PaymentPageTemplateBenefitText(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            
        }

        /// <summary>
        /// Returns the row-zero line node itself rather than its text, so a caller can read or
        /// change that node directly. It is null until InitializeComponents has run.
        /// </summary>
        public BitmapTextNode GetLine0()
        {
            return _line0;
        }

        /// <summary>
        /// Same as GetLine0 for row one, returning the node held in _line1.
        /// </summary>
        public BitmapTextNode GetLine1()
        {
            return _line1;
        }

        /// <summary>
        /// Same pattern for row two; returns _line2 as resolved under _line2_.
        /// </summary>
        public BitmapTextNode GetLine2()
        {
            return _line2;
        }

        /// <summary>
        /// Fills all seventy node fields in dependency order. A parent must be resolved before any
        /// lookup that starts from it, so containers come first, then their line nodes and groups,
        /// then the group children. Moving a child lookup above its parent would call FindById on a
        /// null field.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Only these three lookups start from the inherited _sceneObject; every later one
            // searches inside a node found earlier.
            _line2_ = _sceneObject.FindById<ControlNode>("line2_");
            _line1_ = _sceneObject.FindById<ControlNode>("line1_");
            _line0_ = _sceneObject.FindById<ControlNode>("line0_");
            // Each line node is searched for inside its own container; for example, "line1" is
            // searched under _line1_.
            _line2 = _line2_.FindById<BitmapTextNode>("line2");
            _line1 = _line1_.FindById<BitmapTextNode>("line1");
            _line0 = _line0_.FindById<BitmapTextNode>("line0");
            // The same id "texts" is searched in three different containers, giving three distinct
            // group nodes. Scoping the search to each container is what tells them apart.
            _line2_texts = _line2_.FindById<ControlNode>("texts");
            _line1_texts = _line1_.FindById<ControlNode>("texts");
            _line0_texts = _line0_.FindById<ControlNode>("texts");
            // Row-two text nodes, each looked up by its full id inside _line2_texts.
            _line2_Shiny_Cards_Middle = _line2_texts.FindById<BitmapTextNode>("line2_Shiny_Cards_Middle");
            _line2_Shiny_Card_Middle = _line2_texts.FindById<BitmapTextNode>("line2_Shiny_Card_Middle");
            _line2_StampIt_Middle = _line2_texts.FindById<BitmapTextNode>("line2_StampIt_Middle");
            _line2_CollectAll_Middle = _line2_texts.FindById<BitmapTextNode>("line2_CollectAll_Middle");
            // Row-one text nodes. The ids keep the row prefix even though the search is already
            // scoped to _line1_texts.
            _line1_SlotoBucks = _line1_texts.FindById<BitmapTextNode>("line1_SlotoBucks");
            _line1_Bucks = _line1_texts.FindById<BitmapTextNode>("line1_Bucks");
            _line1_HiddenObjectTimeBoostersShort = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObjectTimeBoostersShort");
            _line1_HiddenObjectTimeBoosterShort = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObjectTimeBoosterShort");
            _line1_HiddenObjectTimeBoosters = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObjectTimeBoosters");
            _line1_HiddenObjectTimeBooster = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObjectTimeBooster");
            _line1_HiddenObject_Hints = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObject_Hints");
            _line1_HiddenObject_Hint = _line1_texts.FindById<BitmapTextNode>("line1_HiddenObject_Hint");
            _line1_TwoHrPower_Middle = _line1_texts.FindById<BitmapTextNode>("line1_TwoHrPower_Middle");
            _line1_TwoHrPower_Big = _line1_texts.FindById<BitmapTextNode>("line1_TwoHrPower_Big");
            _line1_TrsPoints_Middle = _line1_texts.FindById<BitmapTextNode>("line1_TrsPoints_Middle");
            _line1_TrsPoints_Big = _line1_texts.FindById<BitmapTextNode>("line1_TrsPoints_Big");
            _line1_TrsPoints_amount = _line1_texts.FindById<BitmapTextNode>("line1_TrsPoints_amount");
            _line1_GoldenStamp = _line1_texts.FindById<BitmapTextNode>("line1_GoldenStamp");
            _line1_StampIt = _line1_texts.FindById<BitmapTextNode>("line1_StampIt");
            _line1_SnakesDiceRoll_Middle = _line1_texts.FindById<BitmapTextNode>("line1_SnakesDiceRoll_Middle");
            _line1_SnakesDiceRoll_Big = _line1_texts.FindById<BitmapTextNode>("line1_SnakesDiceRoll_Big");
            _line1_SlotoClubPoints_Middle = _line1_texts.FindById<BitmapTextNode>("line1_SlotoClubPoints_Middle");
            _line1_SlotoClubPoints_Big = _line1_texts.FindById<BitmapTextNode>("line1_SlotoClubPoints_Big");
            _line1_SlotoCards_Middle_Stars5 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Middle_Stars5");
            _line1_SlotoCards_Middle_Stars4 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Middle_Stars4");
            _line1_SlotoCards_Middle_Stars3 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Middle_Stars3");
            _line1_SlotoCards_Middle_Stars2 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Middle_Stars2");
            _line1_SlotoCards_Middle_Stars1 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Middle_Stars1");
            _line1_SlotoCards_Big_Stars5 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Big_Stars5");
            _line1_SlotoCards_Big_Stars4 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Big_Stars4");
            _line1_SlotoCards_Big_Stars3 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Big_Stars3");
            _line1_SlotoCards_Big_Stars2 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Big_Stars2");
            _line1_SlotoCards_Big_Stars1 = _line1_texts.FindById<BitmapTextNode>("line1_SlotoCards_Big_Stars1");
            _line1_Leprechaun_Benefit = _line1_texts.FindById<BitmapTextNode>("line1_Leprechaun_Benefit");
            _line1_GiftCard = _line1_texts.FindById<BitmapTextNode>("line1_GiftCard");
            _line1_ShinyCard = _line1_texts.FindById<BitmapTextNode>("line1_ShinyCard");
            _line1_ShinyCards = _line1_texts.FindById<BitmapTextNode>("line1_ShinyCards");
            _line1_X_blastExtraPicks_Picks = _line1_texts.FindById<BitmapTextNode>("line1_X_blastExtraPicks_Picks");
            _line1_X_blastExtraPicks_Pick = _line1_texts.FindById<BitmapTextNode>("line1_X_blastExtraPicks_Pick");
            _line1_DoorsTickets_Tickets = _line1_texts.FindById<BitmapTextNode>("line1_DoorsTickets_Tickets");
            _line1_DoorsTickets_Ticket = _line1_texts.FindById<BitmapTextNode>("line1_DoorsTickets_Ticket");
            _line1_CollectAll = _line1_texts.FindById<BitmapTextNode>("line1_CollectAll");
            // Row-zero text nodes, looked up inside _line0_texts in the same way.
            _line0_SlotoBucks_Amount = _line0_texts.FindById<BitmapTextNode>("line0_SlotoBucks_Amount");
            _line0_Sloto = _line0_texts.FindById<BitmapTextNode>("line0_Sloto");
            _line0_HiddenObject_amount = _line0_texts.FindById<BitmapTextNode>("line0_HiddenObject_amount");
            _line0_TwoHrPower_Middle = _line0_texts.FindById<BitmapTextNode>("line0_TwoHrPower_Middle");
            _line0_TwoHrPower_Big = _line0_texts.FindById<BitmapTextNode>("line0_TwoHrPower_Big");
            _line0_GoldenStamp = _line0_texts.FindById<BitmapTextNode>("line0_GoldenStamp");
            _line0_StampIt = _line0_texts.FindById<BitmapTextNode>("line0_StampIt");
            _line0_SnakesDiceRoll_Middle = _line0_texts.FindById<BitmapTextNode>("line0_SnakesDiceRoll_Middle");
            _line0_SnakesDiceRoll_Big = _line0_texts.FindById<BitmapTextNode>("line0_SnakesDiceRoll_Big");
            _line0_SlotoClubPoints_pointscount = _line0_texts.FindById<BitmapTextNode>("line0_SlotoClubPoints_pointscount");
            _line0_SlotoCards_Middle = _line0_texts.FindById<BitmapTextNode>("line0_SlotoCards_Middle");
            _line0_SlotoCards_Big = _line0_texts.FindById<BitmapTextNode>("line0_SlotoCards_Big");
            _line0_ShinyCards_Big = _line0_texts.FindById<BitmapTextNode>("line0_ShinyCards_Big");
            _line0_HeroPack_Big = _line0_texts.FindById<BitmapTextNode>("line0_HeroPack_Big");
            _line0_Leprechaun_Benefit = _line0_texts.FindById<BitmapTextNode>("line0_Leprechaun_Benefit");
            _line0_GiftCard = _line0_texts.FindById<BitmapTextNode>("line0_GiftCard");
            _line0_X_blastExtraPicks_Extra = _line0_texts.FindById<BitmapTextNode>("line0_X_blastExtraPicks_Extra");
            _line0_DoorsTickets_TicketsAmount = _line0_texts.FindById<BitmapTextNode>("line0_DoorsTickets_TicketsAmount");
            _line0_CollectAll = _line0_texts.FindById<BitmapTextNode>("line0_CollectAll");
            // Runs after every field is assigned. Moving it earlier would run the base step while
            // these fields are still null.
            base.InitializeComponents();
        }

        /// <summary>
        /// Each property below reads its field when accessed, passes the node to
        /// TextHelpers.GetVisualText and returns that result. Nothing is cached, so a later change
        /// to the node shows on the next read. Property names drop the underscores of the field;
        /// for example, _line2_Shiny_Cards_Middle becomes Line2ShinyCardsMiddleText.
        /// </summary>
        public string Line2ShinyCardsMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line2_Shiny_Cards_Middle);
            }
        }

        /// <summary>
        /// Reads _line2_Shiny_Card_Middle, the singular partner of the node above. The two are
        /// separate nodes and each returns its own text.
        /// </summary>
        public string Line2ShinyCardMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line2_Shiny_Card_Middle);
            }
        }

        /// <summary>
        /// Reads _line2_StampIt_Middle. Row one and row zero each have their own StampIt node too,
        /// read by separate properties further down.
        /// </summary>
        public string Line2StampItMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line2_StampIt_Middle);
            }
        }

        public string Line2CollectAllMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line2_CollectAll_Middle);
            }
        }

        /// <summary>
        /// Row-one properties start here and run through Line1CollectAllText, one per row-one text
        /// node, thirty-eight in all.
        /// </summary>
        public string Line1SlotoBucksText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoBucks);
            }
        }

        /// <summary>
        /// Reads _line1_Bucks, which is a separate node from _line1_SlotoBucks above.
        /// </summary>
        public string Line1BucksText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_Bucks);
            }
        }

        /// <summary>
        /// Four time-booster properties follow: plural and singular, each with a Short variant, and
        /// each reading its own node.
        /// </summary>
        public string Line1HiddenObjectTimeBoostersShortText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObjectTimeBoostersShort);
            }
        }

        public string Line1HiddenObjectTimeBoosterShortText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObjectTimeBoosterShort);
            }
        }

        public string Line1HiddenObjectTimeBoostersText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObjectTimeBoosters);
            }
        }

        public string Line1HiddenObjectTimeBoosterText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObjectTimeBooster);
            }
        }

        /// <summary>
        /// Hints and Hint read two distinct nodes; choosing which one to use is left to the caller.
        /// </summary>
        public string Line1HiddenObjectHintsText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObject_Hints);
            }
        }

        public string Line1HiddenObjectHintText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_HiddenObject_Hint);
            }
        }

        public string Line1TwoHrPowerMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_TwoHrPower_Middle);
            }
        }

        public string Line1TwoHrPowerBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_TwoHrPower_Big);
            }
        }

        public string Line1TrsPointsMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_TrsPoints_Middle);
            }
        }

        public string Line1TrsPointsBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_TrsPoints_Big);
            }
        }

        /// <summary>
        /// Reads _line1_TrsPoints_amount, the only row-one node named as an amount. The Middle and
        /// Big TrsPoints nodes above are separate nodes.
        /// </summary>
        public string Line1TrsPointsAmountText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_TrsPoints_amount);
            }
        }

        public string Line1GoldenStampText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_GoldenStamp);
            }
        }

        public string Line1StampItText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_StampIt);
            }
        }

        public string Line1SnakesDiceRollMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SnakesDiceRoll_Middle);
            }
        }

        public string Line1SnakesDiceRollBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SnakesDiceRoll_Big);
            }
        }

        public string Line1SlotoClubPointsMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoClubPoints_Middle);
            }
        }

        public string Line1SlotoClubPointsBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoClubPoints_Big);
            }
        }

        /// <summary>
        /// Ten SlotoCards properties follow: Middle Stars5 down to Stars1, then Big Stars5 down to
        /// Stars1. Each maps one to one onto its field; for example, Line1SlotoCardsBigStars3Text
        /// reads _line1_SlotoCards_Big_Stars3.
        /// </summary>
        public string Line1SlotoCardsMiddleStars5Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Middle_Stars5);
            }
        }

        public string Line1SlotoCardsMiddleStars4Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Middle_Stars4);
            }
        }

        public string Line1SlotoCardsMiddleStars3Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Middle_Stars3);
            }
        }

        public string Line1SlotoCardsMiddleStars2Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Middle_Stars2);
            }
        }

        public string Line1SlotoCardsMiddleStars1Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Middle_Stars1);
            }
        }

        public string Line1SlotoCardsBigStars5Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Big_Stars5);
            }
        }

        public string Line1SlotoCardsBigStars4Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Big_Stars4);
            }
        }

        public string Line1SlotoCardsBigStars3Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Big_Stars3);
            }
        }

        public string Line1SlotoCardsBigStars2Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Big_Stars2);
            }
        }

        public string Line1SlotoCardsBigStars1Text
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_SlotoCards_Big_Stars1);
            }
        }

        public string Line1LeprechaunBenefitText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_Leprechaun_Benefit);
            }
        }

        public string Line1GiftCardText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_GiftCard);
            }
        }

        public string Line1ShinyCardText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_ShinyCard);
            }
        }

        public string Line1ShinyCardsText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_ShinyCards);
            }
        }

        /// <summary>
        /// The property name turns the field's X_blast into XBlast, while the field and node id
        /// keep the underscore.
        /// </summary>
        public string Line1XBlastExtraPicksPicksText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_X_blastExtraPicks_Picks);
            }
        }

        public string Line1XBlastExtraPicksPickText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_X_blastExtraPicks_Pick);
            }
        }

        public string Line1DoorsTicketsTicketsText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_DoorsTickets_Tickets);
            }
        }

        public string Line1DoorsTicketsTicketText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_DoorsTickets_Ticket);
            }
        }

        public string Line1CollectAllText
        {
            get
            {
                return TextHelpers.GetVisualText(_line1_CollectAll);
            }
        }

        /// <summary>
        /// Row-zero properties start here and run through Line0CollectAllText, nineteen in all,
        /// each reading a node from _line0_texts.
        /// </summary>
        public string Line0SlotoBucksAmountText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SlotoBucks_Amount);
            }
        }

        public string Line0SlotoText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_Sloto);
            }
        }

        public string Line0HiddenObjectAmountText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_HiddenObject_amount);
            }
        }

        /// <summary>
        /// Row zero has TwoHrPower Middle and Big nodes just as row one does. The two rows' nodes
        /// are different objects, found from different groups.
        /// </summary>
        public string Line0TwoHrPowerMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_TwoHrPower_Middle);
            }
        }

        public string Line0TwoHrPowerBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_TwoHrPower_Big);
            }
        }

        public string Line0GoldenStampText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_GoldenStamp);
            }
        }

        public string Line0StampItText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_StampIt);
            }
        }

        public string Line0SnakesDiceRollMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SnakesDiceRoll_Middle);
            }
        }

        public string Line0SnakesDiceRollBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SnakesDiceRoll_Big);
            }
        }

        /// <summary>
        /// The lower-case "pointscount" from the id is capitalised only at its start, giving
        /// Line0SlotoClubPointsPointscountText.
        /// </summary>
        public string Line0SlotoClubPointsPointscountText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SlotoClubPoints_pointscount);
            }
        }

        public string Line0SlotoCardsMiddleText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SlotoCards_Middle);
            }
        }

        public string Line0SlotoCardsBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_SlotoCards_Big);
            }
        }

        public string Line0ShinyCardsBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_ShinyCards_Big);
            }
        }

        /// <summary>
        /// Reads _line0_HeroPack_Big, which has no counterpart in the other two rows.
        /// </summary>
        public string Line0HeroPackBigText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_HeroPack_Big);
            }
        }

        public string Line0LeprechaunBenefitText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_Leprechaun_Benefit);
            }
        }

        public string Line0GiftCardText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_GiftCard);
            }
        }

        public string Line0XBlastExtraPicksExtraText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_X_blastExtraPicks_Extra);
            }
        }

        public string Line0DoorsTicketsTicketsAmountText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_DoorsTickets_TicketsAmount);
            }
        }

        /// <summary>
        /// Last of the sixty-one string properties. Like the rest, it returns whatever
        /// TextHelpers.GetVisualText gives for _line0_CollectAll, and before InitializeComponents
        /// has run it hands that call a null field.
        /// </summary>
        public string Line0CollectAllText
        {
            get
            {
                return TextHelpers.GetVisualText(_line0_CollectAll);
            }
        }
    }
}
