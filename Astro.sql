-- Astro.db, the passages behind DInterpret's database summary. The build runs this script with
-- sqlite3 into the output folder. Each passage names what it is about; they are built from the
-- names that AstroLib uses for columns, tables and bound values.
CREATE TABLE Bodies (Name TEXT);
INSERT INTO Bodies VALUES ('Sun'), ('Moon'), ('Mercury'), ('Venus'), ('Mars'), ('Jupiter'), ('Saturn'), ('Uranus'), ('Neptune'), ('Pluto'),
    ('Ascendant'), ('Midheaven'), ('Vertex'), ('Node'), ('Fortune'), ('Chiron'), ('Ceres'), ('Pallas'), ('Juno'), ('Vesta');

CREATE TABLE Chinese (Rat TEXT, Ox TEXT, Tiger TEXT, Rabbit TEXT, Dragon TEXT, Snake TEXT, Horse TEXT, Goat TEXT, Monkey TEXT, Rooster TEXT, Dog TEXT, Pig TEXT);
INSERT INTO Chinese VALUES ('The Rat year: quick wits and thrift.', 'The Ox year: patience and steady work.', 'The Tiger year: courage and daring.',
    'The Rabbit year: tact and gentleness.', 'The Dragon year: vigour and ambition.', 'The Snake year: wisdom and discretion.',
    'The Horse year: energy and independence.', 'The Goat year: kindness and creativity.', 'The Monkey year: cleverness and invention.',
    'The Rooster year: diligence and candour.', 'The Dog year: loyalty and fairness.', 'The Pig year: generosity and good faith.');

CREATE TABLE Sign (Planet TEXT PRIMARY KEY, Aries TEXT, Taurus TEXT, Gemini TEXT, Cancer TEXT, Leo TEXT, Virgo TEXT, Libra TEXT, Scorpio TEXT,
    Sagittarius TEXT, Capricorn TEXT, Aquarius TEXT, Pisces TEXT);
INSERT INTO Sign SELECT Name, Name || ' in Aries.', Name || ' in Taurus.', Name || ' in Gemini.', Name || ' in Cancer.', Name || ' in Leo.',
    Name || ' in Virgo.', Name || ' in Libra.', Name || ' in Scorpio.', Name || ' in Sagittarius.', Name || ' in Capricorn.',
    Name || ' in Aquarius.', Name || ' in Pisces.' FROM Bodies;

CREATE TABLE House (Planet TEXT PRIMARY KEY, First TEXT, Second TEXT, Third TEXT, Fourth TEXT, Fifth TEXT, Sixth TEXT, Seventh TEXT, Eighth TEXT,
    Ninth TEXT, Tenth TEXT, Eleventh TEXT, Twelfth TEXT);
INSERT INTO House SELECT Name, Name || ' in the first house.', Name || ' in the second house.', Name || ' in the third house.',
    Name || ' in the fourth house.', Name || ' in the fifth house.', Name || ' in the sixth house.', Name || ' in the seventh house.',
    Name || ' in the eighth house.', Name || ' in the ninth house.', Name || ' in the tenth house.', Name || ' in the eleventh house.',
    Name || ' in the twelfth house.' FROM Bodies;

-- One table of passages for all aspects: the column names the body of the chart, the row (Planet)
-- the body it aspects. Each aspect's own table is a view of its rows.
CREATE TABLE Aspects (Aspect TEXT, Planet TEXT, Sun TEXT, Moon TEXT, Mercury TEXT, Venus TEXT, Mars TEXT, Jupiter TEXT, Saturn TEXT, Uranus TEXT,
    Neptune TEXT, Pluto TEXT, Ascendant TEXT, Midheaven TEXT, Vertex TEXT, Node TEXT, Fortune TEXT, Chiron TEXT, Ceres TEXT, Pallas TEXT, Juno TEXT,
    Vesta TEXT, PRIMARY KEY (Aspect, Planet));
WITH Kinds (Aspect) AS (VALUES ('Conjunction'), ('Semisextile'), ('Semiquintile'), ('Semisquare'), ('Septile'), ('Sextile'), ('Quintile'),
    ('Square'), ('Biseptile'), ('Trine'), ('Sesquiquadrate'), ('Biquintile'), ('Quincunx'), ('Triseptile'), ('Opposition')),
    Pairs (Aspect, Planet, Tail) AS (SELECT Aspect, Name, ' ' || lower(Aspect) || ' ' || Name || '.' FROM Kinds, Bodies)
INSERT INTO Aspects SELECT Aspect, Planet, 'Sun' || Tail, 'Moon' || Tail, 'Mercury' || Tail, 'Venus' || Tail, 'Mars' || Tail, 'Jupiter' || Tail,
    'Saturn' || Tail, 'Uranus' || Tail, 'Neptune' || Tail, 'Pluto' || Tail, 'Ascendant' || Tail, 'Midheaven' || Tail, 'Vertex' || Tail,
    'Node' || Tail, 'Fortune' || Tail, 'Chiron' || Tail, 'Ceres' || Tail, 'Pallas' || Tail, 'Juno' || Tail, 'Vesta' || Tail FROM Pairs;
CREATE VIEW Conjunction AS SELECT * FROM Aspects WHERE Aspect = 'Conjunction';
CREATE VIEW Semisextile AS SELECT * FROM Aspects WHERE Aspect = 'Semisextile';
CREATE VIEW Semiquintile AS SELECT * FROM Aspects WHERE Aspect = 'Semiquintile';
CREATE VIEW Semisquare AS SELECT * FROM Aspects WHERE Aspect = 'Semisquare';
CREATE VIEW Septile AS SELECT * FROM Aspects WHERE Aspect = 'Septile';
CREATE VIEW Sextile AS SELECT * FROM Aspects WHERE Aspect = 'Sextile';
CREATE VIEW Quintile AS SELECT * FROM Aspects WHERE Aspect = 'Quintile';
CREATE VIEW Square AS SELECT * FROM Aspects WHERE Aspect = 'Square';
CREATE VIEW Biseptile AS SELECT * FROM Aspects WHERE Aspect = 'Biseptile';
CREATE VIEW Trine AS SELECT * FROM Aspects WHERE Aspect = 'Trine';
CREATE VIEW Sesquiquadrate AS SELECT * FROM Aspects WHERE Aspect = 'Sesquiquadrate';
CREATE VIEW Biquintile AS SELECT * FROM Aspects WHERE Aspect = 'Biquintile';
CREATE VIEW Quincunx AS SELECT * FROM Aspects WHERE Aspect = 'Quincunx';
CREATE VIEW Triseptile AS SELECT * FROM Aspects WHERE Aspect = 'Triseptile';
CREATE VIEW Opposition AS SELECT * FROM Aspects WHERE Aspect = 'Opposition';
